// Stand-in for Unity 4's engine (UnityEngine): its value types and small static classes (vectors,
// rotation, colour, bounds, rays, Mathf, Random, Time, Screen, Debug), with the members the game calls.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's small value types; Quaternion keeps bare Euler angles, so the stub has no
	/// way to combine rotations or turn vectors.
	/// </summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
	}

	// Kept as its Euler angles: the game only builds rotations from angles and tweens them.
	public struct Quaternion
	{
		Vector3 angles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { angles = new Vector3(x, y, z) };
		}
		internal Vector3 raw { get { return angles; } }
		// In 0..360, as Unity gives them.
		public Vector3 eulerAngles
		{
			get { return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z)); }
		}
		static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 max { get { return center + extents; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed of 1 draws the same numbers on every run, unlike Unity, whose sequence
		/// differs from run to run.
		/// </summary>
		internal static System.Random source = new System.Random(1);
		// The maximum is excluded, as in Unity's int Range.
		public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 1f / 30f;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 640 by 960, unlike Unity, which reports the device's screen.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Say("log " + message); }
		public static void LogError(object message) { Engine.Say("error " + message); }
	}
}
