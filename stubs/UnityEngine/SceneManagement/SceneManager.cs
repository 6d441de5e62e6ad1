// Stand-in for the Unity engine: SceneManager, loading scenes through the host's scene builder.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded { get { return !string.IsNullOrEmpty(name); } }
        public bool IsValid() { return isLoaded; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static Scene s_Active;

        /// <summary>The scenes in the build, in build order, for loading by index. Set by the host.</summary>
        public static List<string> BuildScenes { get; } = new List<string>();

        public static int sceneCountInBuildSettings { get { return BuildScenes.Count; } }

        public static Scene GetActiveScene() { return s_Active; }

        public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.LoadScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < BuildScenes.Count) Host.LoadScene(BuildScenes[sceneBuildIndex]);
            else Debug.LogError("Cannot load scene: Invalid scene index " + sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { Host.LoadScene(sceneName); return new AsyncOperation(); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { LoadScene(sceneBuildIndex); return new AsyncOperation(); }

        internal static void SetActive(string name)
        {
            s_Active = new Scene { name = name, buildIndex = BuildScenes.IndexOf(name) };
        }
    }
}
