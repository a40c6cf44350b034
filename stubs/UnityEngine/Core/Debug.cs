// Stand-in for Unity's UnityEngine.Debug (Unity is not on this machine); lines go to Engine.Log.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log.WriteLine(message ?? "Null");
        }

        public static void LogWarning(object message)
        {
            Engine.Log.WriteLine("Warning: " + (message ?? "Null"));
        }

        public static void LogError(object message)
        {
            Engine.Log.WriteLine("Error: " + (message ?? "Null"));
        }
    }
}
