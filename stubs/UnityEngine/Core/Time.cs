// Stand-in for Unity's UnityEngine.Time (Unity is not on this machine); Engine.Step sets it.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameTime = 1f / 30f;

        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; } = FrameTime;
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}
