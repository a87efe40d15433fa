// Stand-in for UnityEngine.Time (engine not available here). StandIn.Engine advances it each frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        internal static float dt, scale = 1f;
        internal static bool inFixed;
        public static float time => (float)now;
        public static float deltaTime => inFixed ? fixedDeltaTime : dt;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get => scale; set => scale = value < 0f ? 0f : value; }
        public static int frameCount { get; internal set; }
    }
}
