// Stand-in for UnityEngine.Mathf (engine not available here).
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public static float Abs(float f) => Math.Abs(f);
        public static bool Approximately(float a, float b) => Math.Abs(a - b) < 1e-5f;
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Max(float a, float b) => a > b ? a : b;
        public static int Max(int a, int b) => a > b ? a : b;
        public static float Min(float a, float b) => a < b ? a : b;
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);

        /// <summary>Moves current toward target by the share deltaTime / smoothTime of the gap (all of it once the gap is
        /// below a thousandth, or the share reaches 1); the velocity is this step's.</summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float dt = Time.deltaTime, share = smoothTime > dt ? dt / smoothTime : 1f;
            float output = Math.Abs(target - current) * (1f - share) < 0.001f ? target : current + (target - current) * share;
            currentVelocity = dt > 0f ? (output - current) / dt : 0f;
            return output;
        }
    }
}
