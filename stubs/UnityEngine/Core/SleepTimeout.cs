// Stand-in for Unity's UnityEngine.SleepTimeout (Unity is not on this machine).
namespace UnityEngine
{
    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
