// Stand-in for the Unity engine: scene loading (UnityEngine.SceneManagement). A load replaces the scene's
// objects at the end of the frame with those the host's builder for that scene makes.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };
        public static void LoadScene(int sceneBuildIndex) => Host.Request(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Host.Request(Host.SceneIndex(sceneName));
    }
}
