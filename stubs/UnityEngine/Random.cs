// Stand-in for Unity's UnityEngine.Random (outside code, not rebuilt): one seeded generator, deterministic per run.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's static random generator. It starts from a fixed seed so a headless run repeats itself;
    /// InitState sets another seed.
    /// </summary>
    public static class Random
    {
        private const int DefaultSeed = 12345;

        private static System.Random s_Generator = new System.Random(DefaultSeed);

        /// <summary>Restarts the sequence from the given seed.</summary>
        public static void InitState(int seed)
        {
            s_Generator = new System.Random(seed);
        }

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value
        {
            get { return (float)(s_Generator.Next(0, 16777217) / 16777216.0); }
        }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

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

        /// <summary>A point inside the circle of radius 1.</summary>
        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    Vector2 p = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f)
                    {
                        return p;
                    }
                }
            }
        }

        /// <summary>A point inside the sphere of radius 1.</summary>
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f)
                    {
                        return p;
                    }
                }
            }
        }
    }
}
