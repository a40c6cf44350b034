// Stand-in for UnityEngine.Purchasing.IAppleExtensions (the App Store's restore).
namespace UnityEngine.Purchasing
{
    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(System.Action<bool> callback);
    }
}
