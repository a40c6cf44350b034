// Stand-in for UnityEngine.Purchasing.IStoreController.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Lacks Unity IAP's ConfirmPendingPurchase and its InitiatePurchase(string productId)
    /// overload.
    /// </summary>
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }
}
