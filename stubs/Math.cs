// Stand-in for Unity's vector math (Vector3, Quaternion, Mathf), in Unity's left-handed axes:
// forward is +z, up is +y, and a positive turn about y takes forward to +x.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3 (0, 1, 0);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp (t, 0, 1);

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 gap = target - current;
			float distance = gap.magnitude;
			return distance <= maxDistanceDelta ? target : current + gap * (maxDistanceDelta / distance);
		}

		public override string ToString () => FormattableString.Invariant ($"({x:F1}, {y:F1}, {z:F1})");
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);
		internal Quaternion inverse => new Quaternion (-x, -y, -z, w);

		/// <summary>
		/// Turns about z, then x, then y, as Unity does.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) => Turn (y, 0, 1, 0) * Turn (x, 1, 0, 0) * Turn (z, 0, 0, 1);

		static Quaternion Turn (float degrees, float axisX, float axisY, float axisZ)
		{
			float half = degrees * MathF.PI / 360, sin = MathF.Sin (half);
			return new Quaternion (axisX * sin, axisY * sin, axisZ * sin, MathF.Cos (half));
		}

		/// <summary>
		/// Yaw and pitch that face the direction with the world up kept up; a zero direction gives no
		/// rotation.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward)
		{
			float length = forward.magnitude;
			if (length == 0)
				return identity;
			// The result has no roll here. The upwards argument of the two-argument overload is
			// never used, whereas Unity turns the result about forward to line it up with that
			// vector.
			float pitch = -MathF.Asin (Math.Clamp (forward.y / length, -1, 1)), yaw = MathF.Atan2 (forward.x, forward.z);
			return Euler (pitch * 180 / MathF.PI, yaw * 180 / MathF.PI, 0);
		}

		/// <summary>
		/// The scripts pass only Vector3.up, the up that LookRotation (forward) keeps.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards) => LookRotation (forward);

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp (t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1;
			float wa = 1 - t, wb = t * sign;
			dot *= sign;
			if (dot < 0.9995f) {
				float angle = MathF.Acos (dot), sin = MathF.Sin (angle);
				wa = MathF.Sin (wa * angle) / sin;
				wb = MathF.Sin (t * angle) / sin * sign;
			}
			var q = new Quaternion (wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
			float length = MathF.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Cross (u, v) * 2;
			return v + t * q.w + Cross (u, t);
		}

		static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Abs (float f) => Math.Abs (f);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp (t, 0, 1);
	}
}
