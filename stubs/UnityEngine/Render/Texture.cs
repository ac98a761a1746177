// Stand-in for the Unity engine (UnityEngine): plain data holders for Texture and Texture2D.
namespace UnityEngine
{
	public enum FilterMode
	{
		Point,
		Bilinear
	}

	public class Texture : Object
	{
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
	}
}
