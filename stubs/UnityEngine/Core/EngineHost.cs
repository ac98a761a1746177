// Stand-in for the Unity engine (UnityEngine): EngineHost, the one class Unity lacks: the host steps frames, registers
// scene builders, makes prefab assets, sets input, screen, layers and the data folder, and resets between tests.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		// One frame lasts this long in unscaled time.
		public const float FrameTime = 0.02f;

		private class SceneEntry
		{
			public string name;
			public Action build;
		}

		private static readonly List<SceneEntry> s_Scenes = new List<SceneEntry>();
		private static SceneEntry s_PendingScene;
		private static bool s_QuitPending;
		internal static Scene activeScene;

		public static readonly List<string> Logs = new List<string>();
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested { get; private set; }
		public static string DataPath { get; set; } = Path.Combine(Path.GetTempPath(), "PixelForce");

		public static readonly string[] LayerNames = NewLayerNames();

		private static string[] NewLayerNames()
		{
			string[] names = new string[32];
			for (int i = 0; i < names.Length; i++)
				names[i] = "";
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			return names;
		}

		public static void SetLayer(int index, string name)
		{
			LayerNames[index] = name;
		}

		public static void SetAxis(string axisName, float value)
		{
			Input.axes[axisName] = value;
		}

		public static void SetButton(string buttonName, bool down)
		{
			Input.Set(Input.buttons, buttonName, down);
		}

		public static void SetKey(KeyCode key, bool down)
		{
			Input.Set(Input.keys, key, down);
		}

		// Unity's Script Execution Order setting: lower runs first, default 0.
		public static void SetExecutionOrder(Type type, int order)
		{
			s_ExecutionOrder[type] = order;
			s_Ordered = null;
		}

		// A new GameObject that is an asset: it and its children get no messages and are not found in the scene.
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			prefab.isAsset = true;
			return prefab;
		}

		// Sets a serialized field (public or [SerializeField], inherited ones too) by name, as a scene or prefab file does.
		public static void SetSerializedField(Object target, string fieldName, object value)
		{
			Serialization.Fields(target.GetType()).Find(field => field.Name == fieldName).SetValue(target, value);
		}

		// Build index = order of registration.
		public static void RegisterScene(string name, Action build)
		{
			SceneEntry entry = s_Scenes.Find(scene => scene.name == name);
			if (entry == null)
			{
				entry = new SceneEntry();
				entry.name = name;
				s_Scenes.Add(entry);
			}
			entry.build = build;
		}

		// Runs build like loading a scene file: Awake and OnEnable wait until it returns, so it can set fields first.
		public static void Build(Action build)
		{
			s_DeferDepth++;
			try
			{
				build();
			}
			finally
			{
				EndDefer();
			}
		}

		public static void LoadSceneNow(string name)
		{
			SceneEntry entry = s_Scenes.Find(scene => scene.name == name);
			if (entry == null)
				throw new ArgumentException("No scene builder registered for '" + name + "'");
			LoadScene(entry);
		}

		internal static void RequestScene(string name, int buildIndex)
		{
			SceneEntry entry = null;
			if (name != null)
				entry = s_Scenes.Find(scene => scene.name == name);
			else if (buildIndex >= 0 && buildIndex < s_Scenes.Count)
				entry = s_Scenes[buildIndex];
			if (entry == null)
				Debug.LogError("Scene '" + (name ?? buildIndex.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
			else
				s_PendingScene = entry;
		}

		private static void LoadScene(SceneEntry entry)
		{
			s_PendingScene = null;
			foreach (GameObject root in RootObjects())
			{
				if (!root.dontDestroyOnLoad)
					DestroyHierarchy(root, true);
			}
			Compact();
			activeScene = new Scene(entry.name, s_Scenes.IndexOf(entry));
			Time.levelStartTime = Time.s_Time;
			Build(entry.build);
			SceneManager.RaiseSceneLoaded(activeScene);
		}

		// Application.Quit: OnApplicationQuit to every script at the end of the frame.
		internal static void RequestQuit()
		{
			QuitRequested = true;
			s_QuitPending = true;
		}

		public static void StepSeconds(float seconds)
		{
			Step((int)Math.Ceiling(seconds / FrameTime - 1e-4));
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
				StepFrame();
		}

		private static void StepFrame()
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = FrameTime;
			Time.s_DeltaTime = FrameTime * Time.timeScale;
			Time.s_Time += Time.s_DeltaTime;

			RunStarts();

			Time.s_FixedAccumulator += Time.s_DeltaTime;
			while (Time.fixedDeltaTime > 0f && Time.s_FixedAccumulator >= Time.fixedDeltaTime - 1e-5)
			{
				Time.s_FixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Broadcast("FixedUpdate");
				try
				{
					Physics2D.Simulate(Time.fixedDeltaTime);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
				Scheduler.Run(Scheduler.Phase.FixedUpdate);
				Time.inFixedStep = false;
			}

			Broadcast("Update");
			Scheduler.Run(Scheduler.Phase.Update);
			Scheduler.RunInvokes();

			Broadcast("LateUpdate");
			try
			{
				Renderer.UpdateVisibility();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}

			Scheduler.Run(Scheduler.Phase.EndOfFrame);
			RunDestroys();
			Compact();
			Input.EndFrame();
			if (s_QuitPending)
			{
				s_QuitPending = false;
				SendToAll("OnApplicationQuit", null);
			}
			if (s_PendingScene != null)
			{
				try
				{
					LoadScene(s_PendingScene);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		// Destroys every object (DontDestroyOnLoad ones too, without messages; prefabs stay) and sets time, input,
		// screen and the logs back. Registered scenes, layers and execution order stay, as project settings.
		public static void Reset()
		{
			foreach (GameObject root in RootObjects())
				DestroyHierarchy(root, false);
			Compact();
			Scheduler.Clear();
			s_DestroyQueue.Clear();
			s_Pending.Clear();
			s_DeferDepth = 0;
			s_PendingScene = null;
			SceneManager.Clear();
			activeScene = new Scene();
			Time.Clear();
			Input.Clear();
			Screen.width = 1280;
			Screen.height = 720;
			Logs.Clear();
			Exceptions.Clear();
			OpenedUrls.Clear();
			QuitRequested = false;
			s_QuitPending = false;
			Physics2D.ResetState();
		}
	}
}
