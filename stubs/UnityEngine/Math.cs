// Stand-in for Unity's math types (UnityEngine is an engine that can't run here): only what the
// game's scripts, the host and the tests call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) => (this.x, this.y) = (x, y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 down => new Vector3 (0, -1, 0);
		/// <summary>
		/// Any index other than 0 or 1 gives z in this stub, unlike Unity, which throws for an
		/// index outside 0 to 2.
		/// </summary>
		public float this [int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);
		/// <summary>
		/// This stub returns zero only for an exact zero length, unlike Unity, which also returns
		/// zero for lengths up to 1e-5.
		/// </summary>
		public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 ClampMagnitude (Vector3 v, float max) => v.magnitude > max ? v.normalized * max : v;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public override string ToString () => string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		Quaternion (float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		/// <summary>Unity's order: z first, then x, then y, in degrees.</summary>
		public static Quaternion Euler (float x, float y, float z) => Axis (0, 1, 0, y) * Axis (1, 0, 0, x) * Axis (0, 0, 1, z);

		static Quaternion Axis (float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360, s = Math.Sin (half);
			return new Quaternion ((float)(ax * s), (float)(ay * s), (float)(az * s), (float)Math.Cos (half));
		}

		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color red => new Color { r = 1, a = 1 };
	}

	public static class Mathf
	{
		public static float Abs (float f) => Math.Abs (f);
	}
}
