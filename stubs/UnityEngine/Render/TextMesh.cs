// Stand-in for the Unity engine (UnityEngine): plain data holder for TextMesh.
namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		[field: SerializeField] public string text { get; set; } = "";
		[field: SerializeField] public Color color { get; set; } = Color.white;
		[field: SerializeField] public Font font { get; set; } = new Font();
	}
}
