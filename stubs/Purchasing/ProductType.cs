// Stand-in for UnityEngine.Purchasing.ProductType.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Unity also has Subscription.
    /// </summary>
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }
}
