// Stand-in for the Unity engine's Vector3 (host program, not rebuilt): 3D vector math, fields x/y/z.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Differs from Unity in three places. normalized is internal here, not public. Angle with a
	/// zero-length vector gives 90 degrees, because normalized yields zero and Acos(0) is 90, while
	/// Unity returns 0. SmoothDamp limits speed per axis.
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y)
		{
			this.x = x;
			this.y = y;
			z = 0f;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		internal Vector3 normalized
		{
			get
			{
				float m = magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}

		public void Normalize()
		{
			this = normalized;
		}

		public static float Angle(Vector3 a, Vector3 b)
		{
			return (float)Math.Acos(Mathf.Clamp(Dot(a.normalized, b.normalized), -1f, 1f)) * Mathf.Rad2Deg;
		}

		public static Vector3 ClampMagnitude(Vector3 v, float m)
		{
			return v.sqrMagnitude > m * m ? v.normalized * m : v;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 Max(Vector3 a, Vector3 b)
		{
			return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
		}

		public static Vector3 Min(Vector3 a, Vector3 b)
		{
			return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
		}

		public static Vector3 MoveTowards(Vector3 a, Vector3 b, float d)
		{
			Vector3 diff = b - a;
			float m = diff.magnitude;
			return m <= d || m == 0f ? b : a + diff / m * d;
		}

		public static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float ma = a.magnitude, mb = b.magnitude;
			if (ma < 1e-5f || mb < 1e-5f) return Lerp(a, b, t);
			Vector3 dir = Turn(a / ma, b / mb, (float)Math.Acos(Mathf.Clamp(Dot(a / ma, b / mb), -1f, 1f)) * t);
			return dir * (ma + (mb - ma) * t);
		}

		public static Vector3 RotateTowards(Vector3 a, Vector3 b, float r, float m)
		{
			float ma = a.magnitude, mb = b.magnitude;
			if (ma < 1e-5f || mb < 1e-5f) return MoveTowards(a, b, m);
			float angle = (float)Math.Acos(Mathf.Clamp(Dot(a / ma, b / mb), -1f, 1f));
			Vector3 dir = Turn(a / ma, b / mb, Math.Min(angle, r));
			float mag = ma + Mathf.Clamp(mb - ma, -m, m);
			return dir * mag;
		}

		static Vector3 Turn(Vector3 from, Vector3 to, float angle)
		{
			Vector3 side = to - from * Dot(from, to);
			if (side.sqrMagnitude < 1e-10f) side = Cross(from, Math.Abs(from.x) < 0.9f ? right : up);
			side = side.normalized;
			return from * (float)Math.Cos(angle) + side * (float)Math.Sin(angle);
		}

		public static Vector3 SmoothDamp(Vector3 c, Vector3 t, ref Vector3 v, float s)
		{
			return SmoothDamp(c, t, ref v, s, Mathf.Infinity, Time.deltaTime);
		}

		public static Vector3 SmoothDamp(Vector3 c, Vector3 t, ref Vector3 v, float s, float maxSpeed)
		{
			return SmoothDamp(c, t, ref v, s, maxSpeed, Time.deltaTime);
		}

		/// <summary>
		/// maxSpeed limits each axis separately through Mathf.SmoothDamp, unlike Unity, which
		/// limits the length of the whole change vector. A diagonal move can therefore run faster
		/// than maxSpeed here, up to about 1.73 times on all three axes.
		/// </summary>
		public static Vector3 SmoothDamp(Vector3 c, Vector3 t, ref Vector3 v, float s, float maxSpeed, float dt)
		{
			float vx = v.x, vy = v.y, vz = v.z;
			Vector3 r = new Vector3(Mathf.SmoothDamp(c.x, t.x, ref vx, s, maxSpeed, dt), Mathf.SmoothDamp(c.y, t.y, ref vy, s, maxSpeed, dt), Mathf.SmoothDamp(c.z, t.z, ref vz, s, maxSpeed, dt));
			v = new Vector3(vx, vy, vz);
			return r;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
	}
}
