// Stand-in for Unity's UnityEngine.SceneManagement: scenes are the ones the start registers, loaded at the frame's end.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestLoad(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            // An unregistered name gives -1, so nothing loads and nothing is reported; Unity logs
            // an error instead.
            Engine.RequestLoad(Engine.SceneIndex(sceneName));
        }

        public static Scene GetActiveScene()
        {
            return Engine.active;
        }

        internal static void Forget()
        {
            sceneLoaded = null;
        }

        internal static void Loaded(Scene scene)
        {
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }
    }
}
