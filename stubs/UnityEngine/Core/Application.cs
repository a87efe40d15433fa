// Stand-in for UnityEngine.Application (engine not available here): scene loads go through StandIn.Engine.
namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Loads the scene at the end of this frame.</summary>
        public static void LoadLevel(string name) => StandIn.Engine.RequestLoad(name);
        public static void LoadLevel(int index) => StandIn.Engine.RequestLoad(StandIn.Engine.SceneName(index));
        public static string loadedLevelName => StandIn.Engine.CurrentScene;
        public static int loadedLevel => StandIn.Engine.SceneIndex(StandIn.Engine.CurrentScene);
        public static void Quit() => StandIn.Engine.QuitRequested = true;
    }
}
