// Stand-in for the Unity engine's Vector4 (host program, not rebuilt): fields x/y/z/w.
namespace UnityEngine
{
	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public Vector4(float x, float y, float z) : this(x, y, z, 0f)
		{
		}

		public Vector4(float x, float y) : this(x, y, 0f, 0f)
		{
		}

		public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }
	}
}
