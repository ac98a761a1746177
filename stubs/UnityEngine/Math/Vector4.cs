// Stand-in for the Unity engine (UnityEngine): 4D vector, used with Matrix4x4.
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

		public static implicit operator Vector2(Vector4 v) { return new Vector2(v.x, v.y); }
	}
}
