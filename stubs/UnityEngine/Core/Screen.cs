// Stand-in for UnityEngine.Screen (engine not available here); the host sets the size (StandIn.Engine.SetScreenSize).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }
}
