// Stand-in for the Unity engine: the value types (vectors, rotations, colours, rays, touches, keys) and Random.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };
        // The angles are kept as they are given: nothing is drawn, so only the value is stored.
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { x = x, y = y, z = z, w = 1 };
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color yellow => new Color(1, 0.92156863f, 0.015686275f, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
        public static Color blue => new Color(0, 0, 1, 1);
        /// <summary>
        /// Colours are compared exactly, component by component, in this stub; Unity treats two
        /// colours whose difference is tiny as equal.
        /// </summary>
        public static bool operator ==(Color l, Color r) => l.r == r.r && l.g == r.g && l.b == r.b && l.a == r.a;
        public static bool operator !=(Color l, Color r) => !(l == r);
        public override bool Equals(object other) => other is Color c && this == c;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
    }

    /// <summary>
    /// A ray here carries no origin or direction, unlike Unity's.
    /// </summary>
    public struct Ray { }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    public enum KeyCode
    {
        None, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        B, C, D, E, I, O, P, Q, S, U, W,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod, KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow,
        F1, F2, F3, F4, F5, RightAlt, LeftAlt, AltGr
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}
