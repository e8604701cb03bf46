// Stand-in for the engine's scene manager (namespace UnityEngine.SceneManagement): a scene is built
// by the builder that the example registered under its name in Engine.scenes.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { Engine.Load(sceneName); }

        public static void LoadSceneAsync(string sceneName) { Engine.Load(sceneName); }

        public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
    }
}
