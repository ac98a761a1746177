// Stand-in for the Unity engine (UnityEngine): immediate mode GUI; nothing is drawn.

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft
	}

	public class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style)
		{
		}
	}

	public class GUIStyle
	{
		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}
}
