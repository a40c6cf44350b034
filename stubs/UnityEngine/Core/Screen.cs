// Stand-in for Unity's UnityEngine.Screen (Unity is not on this machine).
namespace UnityEngine
{
    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }
}
