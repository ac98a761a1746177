// Stand-in for the Unity engine (UnityEngine.UI): plain data holder for Text (a blank font unless one is set).
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		[field: SerializeField] public virtual string text { get; set; } = "";
		[field: SerializeField] public Font font { get; set; } = new Font();
	}
}
