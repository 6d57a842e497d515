// Stand-in for Unity's Random: static random helpers backed by a deterministic System.Random (seed 0 until InitState).
using System;

namespace UnityEngine
{
    public static partial class Random
    {
        /// <summary>
        /// Seed 0 repeats the same sequence on every run, while Unity seeds differently each run.
        /// </summary>
        static System.Random s_Rng = new System.Random(0);

        static float Next01() => (float)s_Rng.NextDouble();

        /// <summary>
        /// NextDouble excludes 1, so maxInclusive is reached only through float rounding, while
        /// Unity includes it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * Next01();

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive) return (int)(minInclusive + s_Rng.NextInt64((long)maxExclusive - minInclusive));
            if (minInclusive > maxExclusive) return (int)(minInclusive - s_Rng.NextInt64((long)minInclusive - maxExclusive));
            return minInclusive;
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                double z = s_Rng.NextDouble() * 2.0 - 1.0;
                double phi = s_Rng.NextDouble() * Math.PI * 2.0;
                double r = Math.Sqrt(Math.Max(0.0, 1.0 - z * z));
                return new Vector3((float)(r * Math.Cos(phi)), (float)(r * Math.Sin(phi)), (float)z);
            }
        }

        public static Vector3 insideUnitSphere => onUnitSphere * (float)Math.Cbrt(s_Rng.NextDouble());

        public static Quaternion rotation
        {
            get
            {
                // Shoemake's uniform random unit quaternion
                double u1 = s_Rng.NextDouble(), u2 = s_Rng.NextDouble() * Math.PI * 2.0, u3 = s_Rng.NextDouble() * Math.PI * 2.0;
                double a = Math.Sqrt(1.0 - u1), b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }

    }
}
