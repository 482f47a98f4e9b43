// Stand-in for the Unity engine: scene loading (UnityEngine.SceneManagement). No scene files exist:
// a load is recorded (Host.LoadedScenes, Application.loadedLevelName) and nothing else changes.
namespace UnityEngine
{
    /// <summary>
    /// An asynchronous load: progress rises by 0.1 a frame and stops at 0.9 until allowSceneActivation is
    /// set; the scene is then recorded as loaded on the next frame.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        readonly string sceneName;

        internal AsyncOperation(string sceneName) { this.sceneName = sceneName; }

        public float progress { get; private set; }
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; private set; }

        internal void Tick()
        {
            if (progress < 0.9f)
            {
                progress = System.Math.Min(0.9f, progress + 0.1f);
            }
            else if (allowSceneActivation)
            {
                progress = 1f;
                isDone = true;
                Host.loads.Remove(this);
                Host.SceneLoaded(sceneName);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.SceneLoaded(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation(sceneName);
            Host.loads.Add(op);
            return op;
        }
    }
}
