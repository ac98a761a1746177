// Stand-in for the Unity engine (UnityEngine.UI): plain data holder for Image.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		[field: SerializeField] public Sprite sprite { get; set; }
	}
}
