// Stand-in for Unity's math types: only the members the game's scripts call. Unity is left-handed
// (x right, y up, z forward); the quaternion work is handed on to System.Numerics.
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float d = Distance(current, target);
			return d <= maxDistanceDelta || d == 0 ? target : current + (target - current) * (maxDistanceDelta / d);
		}
		internal N.Vector3 N { get { return new N.Vector3(x, y, z); } }
		internal static Vector3 From (N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
		public override string ToString () { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		N.Quaternion Q { get { return new N.Quaternion(x, y, z, w); } }
		static Quaternion From (N.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Unity turns about z, then x, then y: the same order as yaw-pitch-roll.
		public static Quaternion Euler (float x, float y, float z)
		{
			return From(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}
		public static Quaternion Euler (Vector3 e) { return Euler(e.x, e.y, e.z); }

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 r = this * new Vector3(1, 0, 0), u = this * Vector3.up, f = this * Vector3.forward;
				float ex = (float)System.Math.Asin(Mathf.Clamp(-f.y, -1, 1)), ey, ez = 0;
				if (System.Math.Abs(f.y) < 0.99999f) {
					ey = (float)System.Math.Atan2(f.x, f.z);
					ez = (float)System.Math.Atan2(r.y, u.y);
				} else {
					ey = (float)System.Math.Atan2(-r.z, r.x);
				}
				return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
			}
		}
		static float Wrap (float a) { a %= 360f; return a < 0 ? a + 360f : a; }

		public static Quaternion operator * (Quaternion a, Quaternion b) { return From(N.Quaternion.Multiply(a.Q, b.Q)); }
		public static Vector3 operator * (Quaternion q, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.N, q.Q)); }
		static float Dot (Quaternion a, Quaternion b) { return N.Quaternion.Dot(a.Q, b.Q); }
		// Unity counts two rotations as equal when their dot product is within 1e-6 of one.
		public static bool operator == (Quaternion a, Quaternion b) { return Dot(a, b) >= 0.999999f; }
		public static bool operator != (Quaternion a, Quaternion b) { return !(a == b); }
		public static Quaternion Inverse (Quaternion q) { return From(N.Quaternion.Inverse(q.Q)); }

		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = (float)System.Math.Acos(System.Math.Min(System.Math.Abs(Dot(from, to)), 1f)) * 2f * Mathf.Rad2Deg;
			if (angle <= maxDegreesDelta) return to;
			return From(N.Quaternion.Slerp(from.Q, to.Q, maxDegreesDelta / angle));
		}

		public static Quaternion FromToRotation (Vector3 fromDirection, Vector3 toDirection)
		{
			N.Vector3 a = N.Vector3.Normalize(fromDirection.N), b = N.Vector3.Normalize(toDirection.N);
			N.Vector3 axis = N.Vector3.Cross(a, b);
			float dot = N.Vector3.Dot(a, b);
			if (axis.Length() < 1e-6f) {
				if (dot > 0) return identity;
				axis = N.Vector3.Cross(a, System.Math.Abs(a.X) < 0.9f ? N.Vector3.UnitX : N.Vector3.UnitY);
			}
			return From(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), (float)System.Math.Acos(Mathf.Clamp(dot, -1, 1))));
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(System.Math.PI / 180), Rad2Deg = (float)(180 / System.Math.PI);
		// Halves round to the even number, as in Unity.
		public static float Round (float f) { return (float)System.Math.Round(f); }
		public static float Clamp (float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01 (float v) { return Clamp(v, 0, 1); }
	}

	public static class Random
	{
		static readonly System.Random Source = new System.Random();
		// The maximum is excluded for whole numbers and included for floats.
		public static int Range (int min, int max) { return Source.Next(min, max); }
		public static float Range (float min, float max) { return min + (max - min) * (float)(Source.Next(0x1000001) / (double)0x1000000); }
	}
}
