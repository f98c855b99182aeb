// Stand-in for Unity's value types, static helpers and inspector attributes that the scripts use.
using System;

namespace UnityEngine {

    /// <summary>
    /// Random.Range(float) here can never return max. Unity's float Range can return max.
    /// </summary>
    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString() {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() {
            return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Debug {

        public static void Log(object message) {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message) {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message) {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// Moved on by the player loop, one frame at a time.
    /// </summary>
    public static class Time {
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds {

        internal readonly float end;

        public WaitForSeconds(float seconds) {
            // The end time is fixed when the object is built, so a cached instance that is yielded
            // again later does not wait. In Unity, each yield starts a new wait.
            end = Time.time + seconds;
        }
    }

    public static class Random {

        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// The max is exclusive.
        /// </summary>
        public static int Range(int min, int max) {
            return random.Next(min, max);
        }

        public static float Range(float min, float max) {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Mathf {

        public static int Clamp(int value, int min, int max) {
            // Math.Clamp throws when min is greater than max. Unity's Mathf.Clamp only compares
            // and does not throw.
            return Math.Clamp(value, min, max);
        }

        public static float Min(float a, float b) {
            return Math.Min(a, b);
        }

        public static float MoveTowards(float current, float target, float maxDelta) {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class Header : Attribute {
        public Header(string header) {
        }
    }
}
