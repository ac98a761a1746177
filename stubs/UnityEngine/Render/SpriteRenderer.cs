// Stand-in for the Unity engine (UnityEngine): plain data holder for SpriteRenderer.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		[field: SerializeField] public Sprite sprite { get; set; }
		[field: SerializeField] public Color color { get; set; } = Color.white;
		[field: SerializeField] public bool flipX { get; set; }
		[field: SerializeField] public bool flipY { get; set; }

		internal override bool GetWorldBounds(out Bounds world)
		{
			if (sprite == null)
			{
				return base.GetWorldBounds(out world);
			}
			world = ToWorld(sprite.bounds);
			return true;
		}
	}
}
