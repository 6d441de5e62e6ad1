// Stand-in for the Unity engine: Random.
using System;

namespace UnityEngine
{
    // UnityEngine.Random: one seedable generator shared by the whole engine.
    public static class Random
    {
        static System.Random s_Rng = new System.Random();
        static readonly object s_Lock = new object();

        // min inclusive, max exclusive; min when they are equal; (max, min] when max < min.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            lock (s_Lock)
            {
                if (min < max) return (int)(min + s_Rng.NextInt64((long)max - min));
                return (int)(min - s_Rng.NextInt64((long)min - max));
            }
        }

        // Both ends inclusive.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // 0..1, both inclusive.
        public static float value
        {
            get
            {
                const int steps = 1 << 24;
                long n;
                lock (s_Lock) n = s_Rng.NextInt64(steps + 1);
                return (float)((double)n / steps);
            }
        }

        // A uniform point inside the circle of radius 1.
        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle, u;
                lock (s_Lock) { angle = s_Rng.NextDouble() * 2.0 * Math.PI; u = s_Rng.NextDouble(); }
                double r = Math.Sqrt(u);
                return new Vector2((float)(r * Math.Cos(angle)), (float)(r * Math.Sin(angle)));
            }
        }

        // A uniform point on the sphere of radius 1.
        public static Vector3 onUnitSphere
        {
            get
            {
                double z, angle;
                lock (s_Lock) { z = s_Rng.NextDouble() * 2.0 - 1.0; angle = s_Rng.NextDouble() * 2.0 * Math.PI; }
                double r = Math.Sqrt(1.0 - z * z);
                return new Vector3((float)(r * Math.Cos(angle)), (float)(r * Math.Sin(angle)), (float)z);
            }
        }

        // A uniform point inside the sphere of radius 1.
        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 dir = onUnitSphere;
                double u;
                lock (s_Lock) u = s_Rng.NextDouble();
                return dir * (float)Math.Cbrt(u);
            }
        }
    }
}
