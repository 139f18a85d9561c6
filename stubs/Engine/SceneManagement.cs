// Stand-in for UnityEngine.SceneManagement: LoadScene asks the runner to build the named scene from the
// scene list at the end of the frame.
using EngineHost;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Runner.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Runner.CurrentScene }; }
    }
}
