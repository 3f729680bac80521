// Stand-in for UnityEngine's Mathf and Random (Unity is not available here).
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Abs(float f) => MathF.Abs(f);
        public static float Ceil(float f) => MathF.Ceiling(f);
        public static float Floor(float f) => MathF.Floor(f);
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
        public static int RoundToInt(float f) => (int)MathF.Round(f);
        public static float Sign(float f) => f >= 0f ? 1f : -1f;
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static int Max(int a, int b) => a > b ? a : b;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    public static class Random
    {
        /// <summary>
        /// Seeded by System.Random itself; this stub has no Random.InitState or Random.state, which
        /// Unity offers to set or restore the sequence.
        /// </summary>
        static readonly System.Random generator = new System.Random();

        // In [0, 1], both ends included.
        public static float value => generator.Next(0x1000001) / (float)0x1000000;

        // The maximum is excluded.
        public static int Range(int min, int max) => min < max ? generator.Next(min, max) : min;

        // The maximum is included.
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
