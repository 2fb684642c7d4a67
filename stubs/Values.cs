// Stand-in for the Unity engine (UnityEngine): time, input, maths, logging, value types, the
// CanvasGroup, and the Inspector attributes, which are plain markers here.
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float deltaTime { get; internal set; }
        public static float time => (float)now;
    }

    /// <summary>
    /// Only three keys exist, unlike Unity's full KeyCode set.
    /// </summary>
    public enum KeyCode { A, Z, E }

    public static class Input
    {
        internal static KeyCode? held;

        public static bool GetKeyDown(KeyCode key) => held == key;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The maximum is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
        public static float Log10(float f) => (float)Math.Log10(f);
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output, which the tests capture, unlike Unity, which writes to its
        /// Console window and log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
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

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
            new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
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
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class SerializeField : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
