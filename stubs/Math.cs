// Stand-in for the Unity engine's value types, Random and AnimationCurve.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public static Vector2 operator *(Vector2 a, float d) => new Vector2 { x = a.x * d, y = a.y * d };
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

        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 down => new Vector3(0, -1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0, 1);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1 };

        // Turns z degrees about the z axis, then x about x, then y about y.
        public static Quaternion Euler(float x, float y, float z)
        {
            float d = MathF.PI / 360;
            float cx = MathF.Cos(x * d), sx = MathF.Sin(x * d);
            float cy = MathF.Cos(y * d), sy = MathF.Sin(y * d);
            float cz = MathF.Cos(z * d), sz = MathF.Sin(z * d);
            return new Quaternion
            {
                x = cy * sx * cz + sy * cx * sz,
                y = sy * cx * cz - cy * sx * sz,
                z = cy * cx * sz - sy * sx * cz,
                w = cy * cx * cz + sy * sx * sz
            };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // max excluded.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // The max is never returned here because NextDouble stays below 1, unlike Unity, whose
            // float Range can return it.
            return min + (max - min) * (float)random.NextDouble();
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                Vector2 point;
                do
                {
                    point = new Vector2 { x = Range(-1f, 1f), y = Range(-1f, 1f) };
                }
                while (point.x * point.x + point.y * point.y > 1);
                return point;
            }
        }
    }

    /// <summary>
    /// A straight line between two keys, flat beyond them; an empty curve gives 0.
    /// </summary>
    public class AnimationCurve
    {
        // Start time and value, end time and value.
        private float[] keys = new float[0];

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve { keys = new[] { timeStart, valueStart, timeEnd, valueEnd } };
        }

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0;
            }
            return keys[1] + (keys[3] - keys[1]) * Math.Clamp((time - keys[0]) / (keys[2] - keys[0]), 0, 1);
        }
    }
}
