// Stand-in for Unity's vector math, Random and Time (not Unity's code). A Quaternion here keeps
// its Euler angles and turns a vector about z, then x, then y, as Unity's rotations do.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
        }
    }

    public struct Quaternion
    {
        float x, y, z;

        public static Quaternion identity { get { return new Quaternion(); } }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { x = euler.x, y = euler.y, z = euler.z };
        }

        public Vector3 eulerAngles
        {
            get { return new Vector3(x, y, z); }
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Turn(ref v.x, ref v.y, q.z);
            Turn(ref v.y, ref v.z, q.x);
            Turn(ref v.z, ref v.x, q.y);
            return v;
        }

        static void Turn(ref float a, ref float b, float degrees)
        {
            double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            float a0 = a;
            a = (float)(a0 * c - b * s);
            b = (float)(a0 * s + b * c);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Time
    {
        // One fixed frame length.
        public static float deltaTime { get { return 0.02f; } }
    }
}
