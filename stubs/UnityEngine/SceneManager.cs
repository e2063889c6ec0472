// Stand-in for UnityEngine.SceneManagement (Unity engine): LoadScene destroys, at the end of the
// frame, every root object not kept with DontDestroyOnLoad and builds the scene's roots from the
// asset table (through the headless engine's scene builder), then raises sceneLoaded.
using UnityEngine.Events;
using UnityEngine.Headless;

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }

        internal static void Loaded(string sceneName) { sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single); }
    }
}
