// Stand-in for UnityEngine.Random (Unity engine): a xorshift128 generator with a fixed default
// seed, so every run draws the same numbers (Unity seeds from the clock; a headless run must repeat).
namespace UnityEngine
{
    public static class Random
    {
        static uint s0, s1, s2, s3;

        static Random() { InitState(12345); }

        public static void InitState(int seed)
        {
            s0 = (uint)seed;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
        }

        static uint Next()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1; s1 = s2; s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        // A float in [0, 1], both ends included, as in Unity.
        public static float value { get { return (Next() & 0x7FFFFFu) / (float)0x7FFFFF; } }

        // Both ends included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // min included, max excluded; min when they are equal; when max < min the result is in (max, min].
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            ulong span = (ulong)((long)max - min > 0 ? (long)max - min : (long)min - max);
            long r = (long)(Next() % span);
            return (int)(max > min ? min + r : min - r);
        }
    }
}
