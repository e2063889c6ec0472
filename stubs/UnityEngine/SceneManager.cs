// Stand-in for UnityEngine.SceneManagement (Unity engine): LoadScene destroys, at the end of the
// frame, every root object not kept with DontDestroyOnLoad and builds the scene's roots from the
// asset table (through the headless engine's scene builder).
using UnityEngine.Headless;

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name { get; internal set; }
        public bool isLoaded { get { return true; } }
    }

    public static class SceneManager {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
    }
}
