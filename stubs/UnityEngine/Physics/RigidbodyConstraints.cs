// Stand-in for UnityEngine.RigidbodyConstraints.
namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeRotation = 112
    }
}
