// Stand-in for Unity's UnityEngine.Random (outside code, not rebuilt): one seeded generator, deterministic per run.
namespace UnityEngine
{
    /// <summary>
    /// Unity's static random generator. It starts from a fixed seed so a headless run repeats itself.
    /// </summary>
    public static class Random
    {
        private const int DefaultSeed = 12345;

        private static System.Random s_Generator = new System.Random(DefaultSeed);

        /// <summary>
        /// An int in [min, max): max is never returned unless it equals min. With min above max the
        /// result lies in (max, min].
        /// </summary>
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            if (min < max)
            {
                return (int)(min + (long)(s_Generator.NextDouble() * ((long)max - min)));
            }
            return (int)(min - (long)(s_Generator.NextDouble() * ((long)min - max)));
        }
    }
}
