// A plain stand-in for the Unity engine, not Unity: vectors, rotations, time and random numbers,
// the math done by System.Numerics, with only the members the game's scripts and the host's part call.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);

        internal N.Vector3 Num => new N.Vector3(x, y, z);
        internal static Vector3 Of(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => Of(a.Num + b.Num);
        public static Vector3 operator -(Vector3 a, Vector3 b) => Of(a.Num - b.Num);
        public static Vector3 operator *(Vector3 a, float d) => Of(a.Num * d);
        public static Vector3 operator *(float d, Vector3 a) => Of(a.Num * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => Of(N.Vector3.Lerp(a.Num, b.Num, Math.Clamp(t, 0f, 1f)));
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        internal N.Quaternion Num => new N.Quaternion(x, y, z, w);
        internal static Quaternion Of(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

        /// <summary>Turns (0,0,1) onto forward with the world's up kept up; identity for a zero vector.</summary>
        public static Quaternion LookRotation(Vector3 forward) =>
            Of(forward.Num == N.Vector3.Zero ? N.Quaternion.Identity
                : N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(N.Vector3.Zero, -forward.Num, N.Vector3.UnitY)));

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float degrees = 2f * MathF.Acos(Math.Min(1f, MathF.Abs(N.Quaternion.Dot(from.Num, to.Num)))) * 180f / MathF.PI;
            return degrees <= maxDegreesDelta ? to : Of(N.Quaternion.Slerp(from.Num, to.Num, maxDegreesDelta / degrees));
        }
    }

    public static class Mathf
    {
        public static float SmoothStep(float from, float to, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            t = t * t * (3f - 2f * t);
            return from + (to - from) * t;
        }

        /// <summary>
        /// For negative t the C# remainder is negative and so is the result, unlike Unity, whose
        /// PingPong stays between 0 and length.
        /// </summary>
        public static float PingPong(float t, float length) => length - Math.Abs(t % (2f * length) - length);
    }

    public static class Time
    {
        /// <summary>Seconds since the game started; the host's part may set it back.</summary>
        public static float time { get; set; }
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad => time - levelLoadTime;
        internal static float levelLoadTime;
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);

        /// <summary>
        /// NextDouble stays below 1, so this never returns maxInclusive, unlike Unity, whose float
        /// Range can give the maximum.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
    }
}
