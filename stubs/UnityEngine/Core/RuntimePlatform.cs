// Stand-in for Unity's UnityEngine.RuntimePlatform (Unity is not on this machine); Unity's values.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1, IPhonePlayer = 8, Android = 11
    }
}
