// Stand-in for the Unity engine: value types, maths and physics against unit boxes.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);

        internal float this[int i] => i == 0 ? x : i == 1 ? y : z;

        public void Scale(Vector3 scale) { x *= scale.x; y *= scale.y; z *= scale.z; }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) { var d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2;
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360, length = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            float s = (float)(Math.Sin(half) / length);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        // Unity's order: z first, then x, then y.
        internal static Quaternion Euler(Vector3 e) => AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        internal bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color black => new Color(0, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
    }

    public static class Mathf
    {
        internal static float Clamp01(float t) => t < 0 ? 0 : t > 1 ? 1 : t;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        public static float SmoothStep(float from, float to, float t)
        {
            t = Clamp01(t);
            t = -2 * t * t * t + 3 * t * t;
            return to * t + from * (1 - t);
        }

        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Random
    {
        /// <summary>
        /// Driven by System.Random, so a given seed yields a different sequence from Unity's own
        /// generator.
        /// </summary>
        static System.Random generator = new System.Random(0);
        static int current;

        public static int seed
        {
            get => current;
            set { current = value; generator = new System.Random(value); }
        }

        public static int Range(int min, int max) => generator.Next(min, max);
        /// <summary>
        /// NextDouble stays below 1, so max is never returned, while Unity's float Range can return
        /// it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    /// <summary>
    /// Holds only the collider; Unity's hit also gives the point, normal and distance.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        // The nearest active box collider (a unit box at its object's position) on the ray; a box that
        // holds the ray's origin is passed over, as in Unity.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (var go in GameObject.scene)
            {
                var box = go.GetComponent<BoxCollider>();
                if (box == null || !go.activeInHierarchy) continue;
                // The collider's size and the object's scale and rotation are ignored, unlike
                // Unity, which tests the collider's real bounds.
                float t = Entry(ray, go.transform.position);
                if (t < nearest) { nearest = t; hitInfo.collider = box; }
            }
            return hitInfo.collider != null;
        }

        static float Entry(Ray ray, Vector3 centre)
        {
            float near = 0, far = float.MaxValue;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i] - centre[i], d = ray.direction[i];
                inside &= Math.Abs(o) < 0.5f;
                if (d == 0)
                {
                    if (Math.Abs(o) > 0.5f) return float.MaxValue;
                    continue;
                }
                float t1 = (-0.5f - o) / d, t2 = (0.5f - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return inside || near > far ? float.MaxValue : near;
        }
    }

    public class Collider : Component { }

    public sealed class BoxCollider : Collider { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored and nothing is added, whereas Unity adds the required component when
        /// the script is attached.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    /// <summary>
    /// Only Self exists here; Unity's Space also has World.
    /// </summary>
    public enum Space { Self }
}
