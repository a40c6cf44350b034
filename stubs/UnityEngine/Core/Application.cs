// Stand-in for Unity's UnityEngine.Application (Unity is not on this machine): an Android player.
namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor
        {
            get { return false; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        // No browser here: the address goes to the log.
        public static void OpenURL(string url)
        {
            Engine.Log.WriteLine("OpenURL: " + url);
        }
    }
}
