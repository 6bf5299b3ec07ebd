// Stands in for UnityEngine.Random: Range over ints (max exclusive) and floats (max inclusive).
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random s_Random = new System.Random();

        public static int Range(int min, int max)
        {
            return max <= min ? min : s_Random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(s_Random.Next(0, (1 << 24) + 1) / (double)(1 << 24));
        }
    }
}
