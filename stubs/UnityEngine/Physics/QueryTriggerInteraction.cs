// Stand-in for UnityEngine.QueryTriggerInteraction (whether queries see triggers).
namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal
    }
}
