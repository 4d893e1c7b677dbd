// Stand-in for Unity's math types (UnityEngine): Vector2, Vector3, Quaternion, Mathf, Color, Random.
// Euler angles follow Unity's order (z, then x, then y) and read back in 0-360.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public void Set (float newX, float newY) { x = newX; y = newY; }
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static float Angle (Vector2 from, Vector2 to) => Vector3.Angle(from, to);
		public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		/// <summary>
		/// A zero vector normalizes to zero here, so its angle with any vector comes out as 90,
		/// whereas Unity returns 0 when either vector is near zero.
		/// </summary>
		public static float Angle (Vector3 from, Vector3 to) => (float)Math.Acos(Mathf.Clamp(Dot(from.normalized, to.normalized), -1, 1)) * Mathf.Rad2Deg;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		/// <summary>
		/// Trailing zeros are dropped, so 1 prints as 1, whereas Unity prints a fixed count of
		/// decimals, such as 1.0 or 1.00.
		/// </summary>
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			axis = axis.normalized;
			double half = angle * Mathf.Deg2Rad / 2;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Euler (float x, float y, float z) =>
			AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
		public static Quaternion Euler (Vector3 euler) => Euler(euler.x, euler.y, euler.z);
		public static Quaternion Inverse (Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		public static Quaternion FromToRotation (Vector3 from, Vector3 to) => AngleAxis(Vector3.Angle(from, to), Vector3.Cross(from, to));

		public static Quaternion LookRotation (Vector3 forward)
		{
			forward = forward.normalized;
			return Euler(-(float)Math.Asin(forward.y) * Mathf.Rad2Deg, (float)Math.Atan2(forward.x, forward.z) * Mathf.Rad2Deg, 0);
		}

		public Vector3 eulerAngles => new Vector3(
			Mathf.Repeat((float)Math.Asin(Mathf.Clamp(-2 * (y * z - w * x), -1, 1)) * Mathf.Rad2Deg, 360),
			Mathf.Repeat((float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)) * Mathf.Rad2Deg, 360),
			Mathf.Repeat((float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)) * Mathf.Rad2Deg, 360));

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static float Abs (float f) => Math.Abs(f);
		public static float Ceil (float f) => (float)Math.Ceiling(f);
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Repeat (float t, float length) => Clamp(t - (float)Math.Floor(t / length) * length, 0, length);
		public static float PingPong (float t, float length) => length - Math.Abs(Repeat(t, length * 2) - length);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();
		/// <summary>An integer from min to max, max excluded.</summary>
		public static int Range (int min, int max) => max <= min ? min : source.Next(min, max);
	}
}
