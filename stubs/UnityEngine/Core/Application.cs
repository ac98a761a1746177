// Stand-in for the Unity engine (UnityEngine): Application; OpenURL and Quit are recorded for the host; Quit sends OnApplicationQuit at the end of the frame.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isPlaying { get { return true; } }

		// EngineHost.DataPath (created when asked for).
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(EngineHost.DataPath);
				return EngineHost.DataPath;
			}
		}

		public static void OpenURL(string url)
		{
			EngineHost.OpenedUrls.Add(url);
		}

		public static void Quit()
		{
			EngineHost.RequestQuit();
		}
	}
}
