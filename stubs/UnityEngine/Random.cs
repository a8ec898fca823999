// Stand-in for the Unity engine: UnityEngine.Random.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        // The top is left out.
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

        // The top is kept.
        public static float Range(float min, float max)
        {
            return min + (float)(generator.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min);
        }

        public static float value { get { return Range(0f, 1f); } }
    }
}
