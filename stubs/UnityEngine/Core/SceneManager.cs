// Stand-in for the Unity engine (UnityEngine.SceneManagement): SceneManager loads the scenes the host registered with
// EngineHost.RegisterScene (at the end of the frame, as Unity does).
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0
	}

	public struct Scene
	{
		public Scene(string name, int buildIndex)
		{
			this.name = name;
			this.buildIndex = buildIndex;
		}

		public string name { get; }
		public int buildIndex { get; }
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		// EngineHost.Reset: a new session starts without the handlers of the objects it destroyed silently
		internal static void Clear()
		{
			sceneLoaded = null;
		}

		internal static void RaiseSceneLoaded(Scene scene)
		{
			try
			{
				if (sceneLoaded != null)
					sceneLoaded(scene, LoadSceneMode.Single);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		public static void LoadScene(string sceneName)
		{
			EngineHost.RequestScene(sceneName, -1);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			EngineHost.RequestScene(null, sceneBuildIndex);
		}

		public static Scene GetActiveScene()
		{
			return EngineHost.activeScene;
		}
	}
}
