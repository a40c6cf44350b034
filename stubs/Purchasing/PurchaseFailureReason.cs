// Stand-in for UnityEngine.Purchasing.PurchaseFailureReason.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Unity has many more failure reasons.
    /// </summary>
    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }
}
