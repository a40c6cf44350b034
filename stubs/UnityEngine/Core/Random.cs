// Stand-in for Unity's UnityEngine.Random (Unity is not on this machine).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        // Both ends included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * (rng.Next(0, 0x1000001) / (float)0x1000000);
        }

        // max excluded (unless min == max); with min > max the range is (max, min].
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
                return rng.Next(minInclusive, maxExclusive);
            if (minInclusive == maxExclusive)
                return minInclusive;
            return maxExclusive + 1 + rng.Next(0, minInclusive - maxExclusive);
        }
    }
}
