// Stand-in for the Unity engine (UnityEngine): plain data holder for Font (a blank font has a blank material and texture).
namespace UnityEngine
{
	public sealed class Font : Object
	{
		public Material material { get; set; } = new Material();
	}
}
