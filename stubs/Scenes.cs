// A stand-in for the Unity engine: the build list and scene switching.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static readonly List<string> build = new List<string>();
        static Scene active = new Scene { name = "", buildIndex = -1 };
        static int pending = -1;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCountInBuildSettings => build.Count;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (build.Contains(sceneName)) pending = build.IndexOf(sceneName);
            else Console.Error.WriteLine("Scene '" + sceneName + "' couldn't be loaded: it is not in the build list.");
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < build.Count) pending = sceneBuildIndex;
            else Console.Error.WriteLine("Scene with build index " + sceneBuildIndex + " couldn't be loaded.");
        }

        // At frame end: unloads all but the kept objects, makes the scene active, and lets the host build it.
        internal static void Switch()
        {
            if (pending < 0) return;
            active = new Scene { name = build[pending], buildIndex = pending };
            pending = -1;
            Engine.Unload();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = new Scene { name = "", buildIndex = -1 };
            pending = -1;
        }
    }

    public static class SceneUtility
    {
        /// <summary>
        /// Every path is built from the scene name under Assets/Scenes, whereas Unity gives the
        /// path each scene really has in the build settings.
        /// </summary>
        public static string GetScenePathByBuildIndex(int buildIndex) =>
            buildIndex >= 0 && buildIndex < SceneManager.build.Count ? "Assets/Scenes/" + SceneManager.build[buildIndex] + ".unity" : "";
    }
}
