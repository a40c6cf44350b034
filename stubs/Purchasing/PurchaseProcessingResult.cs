// Stand-in for UnityEngine.Purchasing.PurchaseProcessingResult.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Unity also has Pending.
    /// </summary>
    public enum PurchaseProcessingResult
    {
        Complete
    }
}
