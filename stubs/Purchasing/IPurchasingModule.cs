// Stand-in for UnityEngine.Purchasing.Extension.IPurchasingModule (a store module of Unity IAP).
namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}
