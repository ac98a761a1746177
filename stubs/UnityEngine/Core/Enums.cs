// Stand-in for the Unity engine (UnityEngine): small enums of the engine (Space, SendMessageOptions, HideFlags).
using System;

namespace UnityEngine
{
	public enum Space
	{
		Self = 1
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	[Flags]
	public enum HideFlags
	{
		None = 0,
		DontSaveInEditor = 4
	}
}
