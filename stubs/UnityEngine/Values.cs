// Stand-in for the Unity engine: vectors, rotations, colours, maths, random numbers and the log.
using System;

namespace UnityEngine {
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

        public Vector3(float x, float y, float z = 0f) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        /// <summary>
        /// Compares exactly, unlike Unity, whose == counts vectors less than about 1e-5 apart as
        /// equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(Vector3 a, Vector3 b) {
            return !(a == b);
        }

        /// <summary>
        /// Moves at most maxDistanceDelta toward the target and lands on it exactly.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
            var difference = target - current;
            var distance = (float)Math.Sqrt(difference.x * difference.x + difference.y * difference.y + difference.z * difference.z);
            if (distance <= maxDistanceDelta || distance == 0f) {
                return target;
            }
            var scale = maxDistanceDelta / distance;
            return new Vector3(current.x + difference.x * scale, current.y + difference.y * scale, current.z + difference.z * scale);
        }
    }

    /// <summary>
    /// Keeps the Euler angles it was made from, readable as eulerAngles.
    /// </summary>
    public struct Quaternion {
        public Vector3 eulerAngles { get; private set; }

        /// <summary>
        /// The angles come back as given, while Unity reads them back within 0 to 360, so a z of
        /// -90 returns 270.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf {
        public static int Clamp(int value, int min, int max) {
            return Math.Min(Math.Max(value, min), max);
        }

        public static float MoveTowards(float current, float target, float maxDelta) {
            if (Math.Abs(target - current) <= maxDelta) {
                return target;
            }
            return current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Random {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// An int from min up to max, max excluded.
        /// </summary>
        public static int Range(int min, int max) {
            return generator.Next(min, max);
        }
    }

    public static class Debug {
        public static void LogError(object message) {
            Console.Error.WriteLine(message);
        }
    }
}
