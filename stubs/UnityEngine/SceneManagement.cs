// A plain stand-in for the Unity engine, not Unity itself: scene loading, written from what the
// game's scripts call. A scene is a builder that the host registers under its name.
namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string scene;
        public bool allowSceneActivation;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the current frame.
        public static void LoadScene(string sceneName)
        {
            if (Host.Knows(sceneName))
            {
                Host.pendingScene = sceneName;
            }
        }

        // Progress reaches 0.9 and stays there while allowSceneActivation is false.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Host.Knows(sceneName))
            {
                return null;
            }
            AsyncOperation operation = new AsyncOperation { scene = sceneName };
            Host.loads.Add(operation);
            return operation;
        }
    }
}
