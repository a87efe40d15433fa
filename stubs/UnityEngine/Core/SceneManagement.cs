// Stand-in for UnityEngine.SceneManagement (engine not available here).
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = StandIn.Engine.CurrentScene, buildIndex = StandIn.Engine.SceneIndex(StandIn.Engine.CurrentScene) };
        /// <summary>Raised after a scene's objects are built and awake, before their Start.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static void RaiseLoaded() => sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        internal static void ClearEvents() => sceneLoaded = null;
    }
}
