// Stand-in for the Unity engine's Vector2 (host program, not rebuilt): 2D vector math, fields x/y.
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Angle with a zero-length vector gives 90 degrees in this stub, because normalized turns it
	/// into zero and Acos(0) is 90; Unity returns 0 for that case.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 up { get { return new Vector2(0f, 1f); } }
		public static Vector2 right { get { return new Vector2(1f, 0f); } }

		public float magnitude { get { return Mathf.Sqrt(x * x + y * y); } }
		public float sqrMagnitude { get { return x * x + y * y; } }

		/// <summary>
		/// Private in this stub, unlike Unity, where Vector2.normalized is public.
		/// </summary>
		Vector2 normalized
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

		public static float Angle(Vector2 a, Vector2 b)
		{
			return (float)System.Math.Acos(Mathf.Clamp(Dot(a.normalized, b.normalized), -1f, 1f)) * Mathf.Rad2Deg;
		}

		public static Vector2 ClampMagnitude(Vector2 v, float m)
		{
			return v.sqrMagnitude > m * m ? v.normalized * m : v;
		}

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (a - b).magnitude;
		}

		public static float Dot(Vector2 a, Vector2 b)
		{
			return a.x * b.x + a.y * b.y;
		}

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		public static Vector2 Max(Vector2 a, Vector2 b)
		{
			return new Vector2(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y));
		}

		public static Vector2 Min(Vector2 a, Vector2 b)
		{
			return new Vector2(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y));
		}

		public static Vector2 MoveTowards(Vector2 a, Vector2 b, float d)
		{
			Vector2 diff = b - a;
			float m = diff.magnitude;
			return m <= d || m == 0f ? b : a + diff / m * d;
		}

		public static Vector2 Scale(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x * b.x, a.y * b.y);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	}
}
