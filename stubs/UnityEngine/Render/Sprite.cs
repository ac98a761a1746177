// Stand-in for the Unity engine (UnityEngine): plain data holder for Sprite (a blank sprite is a 1x1 unit quad around its centre).
namespace UnityEngine
{
	public class Sprite : Object
	{
		public Texture2D texture { get; } = new Texture2D();
		public Bounds bounds { get; } = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
		public Vector2[] vertices { get; } = new Vector2[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(-0.5f, 0.5f), new Vector2(0.5f, 0.5f) };
		public ushort[] triangles { get; } = new ushort[] { 0, 2, 1, 2, 3, 1 };
		public Vector2[] uv { get; } = new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };
	}
}
