// Stand-in for the Unity engine (UnityEngine): Input, whose axes, buttons and keys the host sets
// (EngineHost.SetAxis/SetButton/SetKey); "Down"/"Up" hold for the first frame after a change.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly Dictionary<string, bool[]> buttons = new Dictionary<string, bool[]>();
		internal static readonly Dictionary<KeyCode, bool[]> keys = new Dictionary<KeyCode, bool[]>();
		internal static readonly Dictionary<int, bool[]> mouseButtons = new Dictionary<int, bool[]>();

		// Each entry: { held now, held at the end of the last frame }.
		internal static void Set<T>(Dictionary<T, bool[]> states, T name, bool down)
		{
			bool[] state;
			if (!states.TryGetValue(name, out state))
			{
				state = new bool[2];
				states[name] = state;
			}
			state[0] = down;
		}

		private static bool[] Get<T>(Dictionary<T, bool[]> states, T name)
		{
			bool[] state;
			return states.TryGetValue(name, out state) ? state : new bool[2];
		}

		internal static void EndFrame()
		{
			foreach (bool[] state in buttons.Values)
				state[1] = state[0];
			foreach (bool[] state in keys.Values)
				state[1] = state[0];
			foreach (bool[] state in mouseButtons.Values)
				state[1] = state[0];
		}

		internal static void Clear()
		{
			axes.Clear();
			buttons.Clear();
			keys.Clear();
			mouseButtons.Clear();
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static float GetAxisRaw(string axisName)
		{
			return GetAxis(axisName);
		}

		public static bool GetButtonDown(string buttonName)
		{
			bool[] state = Get(buttons, buttonName);
			return state[0] && !state[1];
		}

		public static bool GetButtonUp(string buttonName)
		{
			bool[] state = Get(buttons, buttonName);
			return !state[0] && state[1];
		}

		public static bool GetKey(KeyCode key)
		{
			return Get(keys, key)[0];
		}

		public static bool GetKeyUp(KeyCode key)
		{
			bool[] state = Get(keys, key);
			return !state[0] && state[1];
		}

		public static bool GetMouseButton(int button)
		{
			return Get(mouseButtons, button)[0];
		}
	}

	// The keys the game reads, with Unity's values.
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Space = 32,
		G = 103
	}
}
