// Stand-in for the Unity engine (UnityEngine): Screen, sized by EngineHost.SetScreen (default 1280x720, 160 dpi).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static float dpi { get { return 160f; } }
	}
}
