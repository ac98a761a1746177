// Stand-in for the Unity engine (UnityEngine): plain data holder for Sprite (a blank sprite is a 1x1 unit quad around its centre).
namespace UnityEngine
{
	public class Sprite : Object
	{
		private readonly Vector2[] spriteVertices = new Vector2[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(-0.5f, 0.5f), new Vector2(0.5f, 0.5f) };
		private readonly ushort[] spriteTriangles = new ushort[] { 0, 2, 1, 2, 3, 1 };
		private readonly Vector2[] spriteUv = new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };

		public Texture2D texture { get; } = new Texture2D();
		public Bounds bounds { get; } = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
		// Copies, as Unity returns them: a caller that changes the array does not change the sprite.
		public Vector2[] vertices { get { return (Vector2[])spriteVertices.Clone(); } }
		public ushort[] triangles { get { return (ushort[])spriteTriangles.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])spriteUv.Clone(); } }
	}
}
