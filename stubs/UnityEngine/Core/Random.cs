// Stand-in for UnityEngine.Random (engine not available here).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        /// <summary>Maximum exclusive, as the engine does for ints.</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        /// <summary>Maximum inclusive, as the engine does for floats.</summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }
}
