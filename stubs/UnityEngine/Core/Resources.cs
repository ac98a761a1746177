// Stand-in for the Unity engine (UnityEngine): Resources.Load returns a blank placeholder named after the path: an
// AudioClip for a path under "Sounds/", otherwise a GameObject asset (a prefab); the same object for the same path.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			if (s_Loaded.TryGetValue(path, out asset) && asset != null)
				return asset;
			if (path.StartsWith("Sounds/"))
			{
				asset = new AudioClip();
				asset.name = path;
			}
			else
			{
				asset = EngineHost.Prefab(path);
			}
			s_Loaded[path] = asset;
			return asset;
		}
	}
}
