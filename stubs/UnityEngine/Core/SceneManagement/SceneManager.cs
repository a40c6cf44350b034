// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager (Unity is not on this machine); scenes are the host's builders.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // During a frame the scene loads at the frame's end, otherwise at once.
        public static void LoadScene(string sceneName)
        {
            if (Engine.inFrame)
                Engine.pendingScene = sceneName;
            else
                Engine.LoadScene(sceneName);
        }
    }
}
