// Stand-in for the Unity engine: SceneManager, loading scenes through the host's scene builder.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene s_Active;

        public static Scene GetActiveScene() { return s_Active; }

        public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }

        internal static void SetActive(string name)
        {
            s_Active = new Scene { name = name };
        }
    }
}
