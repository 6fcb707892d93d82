// Stand-in for the Unity engine: vectors, Mathf and Random, only the members that the game scripts
// and the host call. Not Unity's code.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float a_x, float a_y)
        {
            x = a_x;
            y = a_y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float sqrMagnitude { get { return x * x + y * y; } }

        public static Vector2 operator +(Vector2 a_left, Vector2 a_right)
        {
            return new Vector2(a_left.x + a_right.x, a_left.y + a_right.y);
        }

        public static Vector2 operator *(Vector2 a_vector, float a_factor)
        {
            return new Vector2(a_vector.x * a_factor, a_vector.y * a_factor);
        }

        // As in Unity, vectors closer than a tiny distance count as equal.
        public static bool operator ==(Vector2 a_left, Vector2 a_right)
        {
            return new Vector2(a_left.x - a_right.x, a_left.y - a_right.y).sqrMagnitude < 1e-10f;
        }

        public static bool operator !=(Vector2 a_left, Vector2 a_right)
        {
            return !(a_left == a_right);
        }

        public override bool Equals(object a_other)
        {
            return a_other is Vector2 l_other && this == l_other;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode();
        }

        public static implicit operator Vector3(Vector2 a_vector)
        {
            return new Vector3(a_vector.x, a_vector.y, 0);
        }

        public static implicit operator Vector2(Vector3 a_vector)
        {
            return new Vector2(a_vector.x, a_vector.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float a_x, float a_y, float a_z = 0)
        {
            x = a_x;
            y = a_y;
            z = a_z;
        }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }

        public static Vector3 operator +(Vector3 a_left, Vector3 a_right)
        {
            return new Vector3(a_left.x + a_right.x, a_left.y + a_right.y, a_left.z + a_right.z);
        }

        public static Vector3 operator -(Vector3 a_left, Vector3 a_right)
        {
            return new Vector3(a_left.x - a_right.x, a_left.y - a_right.y, a_left.z - a_right.z);
        }

        public static Vector3 operator *(Vector3 a_vector, float a_factor)
        {
            return new Vector3(a_vector.x * a_factor, a_vector.y * a_factor, a_vector.z * a_factor);
        }

        public static Vector3 MoveTowards(Vector3 a_current, Vector3 a_target, float a_max_distance)
        {
            Vector3 l_way = a_target - a_current;
            float l_distance = (float)Math.Sqrt(l_way.sqrMagnitude);
            if (l_distance <= a_max_distance || l_distance == 0)
            {
                return a_target;
            }
            return a_current + l_way * (a_max_distance / l_distance);
        }

        public static Vector3 Lerp(Vector3 a_from, Vector3 a_to, float a_part)
        {
            return a_from + (a_to - a_from) * Math.Clamp(a_part, 0f, 1f);
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// This stub holds no fields, so identity carries no rotation data; Unity's identity is the
        /// quaternion (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Bounds
    {
        /// <summary>
        /// Here max is a plain field that Sprite sets directly; in Unity, Bounds keeps a center and
        /// extents, and max is a property computed from them.
        /// </summary>
        public Vector3 max;
    }

    public static class Mathf
    {
        public static int Min(int a_first, int a_second)
        {
            return Math.Min(a_first, a_second);
        }

        public static float Min(float a_first, float a_second)
        {
            return Math.Min(a_first, a_second);
        }

        public static float Abs(float a_value)
        {
            return Math.Abs(a_value);
        }
    }

    public static class Random
    {
        static System.Random s_random = new System.Random();

        /// <summary>Seeds the draws, so that a run can be repeated.</summary>
        public static int seed
        {
            set { s_random = new System.Random(value); }
        }

        /// <summary>From a_min up to a_max, a_max excluded.</summary>
        public static int Range(int a_min, int a_max)
        {
            return s_random.Next(a_min, a_max);
        }

        /// <summary>From a_min to a_max, both included.</summary>
        public static float Range(float a_min, float a_max)
        {
            return a_min + (float)s_random.NextDouble() * (a_max - a_min);
        }
    }
}
