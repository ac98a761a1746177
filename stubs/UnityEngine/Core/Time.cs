// Stand-in for the Unity engine (UnityEngine): Time, advanced by EngineHost's frame loop (0.02 s unscaled per frame).
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time;
		internal static double s_FixedAccumulator;
		internal static double levelStartTime;
		internal static float s_DeltaTime;
		internal static bool inFixedStep;

		public static float time { get { return (float)s_Time; } }
		public static float timeSinceLevelLoad { get { return (float)(s_Time - levelStartTime); } }
		// Inside FixedUpdate, deltaTime is the fixed step (as in Unity).
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : s_DeltaTime; } }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>
		/// Any value is accepted here, whereas Unity refuses values outside 0..100.
		/// </summary>
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }

		internal static void Clear()
		{
			s_Time = 0;
			s_FixedAccumulator = 0;
			levelStartTime = 0;
			s_DeltaTime = 0f;
			inFixedStep = false;
			unscaledDeltaTime = 0f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
