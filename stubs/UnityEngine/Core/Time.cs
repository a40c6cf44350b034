// Stand-in for Unity's UnityEngine.Time (Unity is not on this machine); frames are 1/30 s, Engine.Step advances the clock.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            get { return 1f / 30f; }
        }

        public static float realtimeSinceStartup { get; internal set; }
    }
}
