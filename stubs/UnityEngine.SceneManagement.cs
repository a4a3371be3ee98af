// Stand-in for the Unity engine's scene manager (namespace UnityEngine.SceneManagement): a load
// asked for waits for the next frame, where the host builds the new scene's objects.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static int active, pending = -1;

        public static int sceneCountInBuildSettings { get; internal set; }

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= sceneCountInBuildSettings)
                throw new ArgumentException("scene " + sceneBuildIndex + " is not in the build settings");
            pending = sceneBuildIndex;
        }

        internal static void LoadPending()
        {
            if (pending < 0)
                return;
            Engine.Unload();
            active = pending;
            pending = -1;
            Console.WriteLine("scene: " + active);
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }
    }
}
