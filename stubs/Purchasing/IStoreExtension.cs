// Stand-in for UnityEngine.Purchasing.IStoreExtension (a store-specific extension).
namespace UnityEngine.Purchasing
{
    public interface IStoreExtension
    {
    }
}
