// Stand-in for UnityEngine.RigidbodyConstraints.
namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        FreezeRotation = 112
    }
}
