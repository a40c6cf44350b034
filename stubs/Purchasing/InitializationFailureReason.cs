// Stand-in for UnityEngine.Purchasing.InitializationFailureReason; this billing service never fails to start.
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason
    {
    }
}
