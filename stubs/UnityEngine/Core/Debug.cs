// Stand-in for the Unity engine (UnityEngine): Debug; what is logged is kept in EngineHost.Logs (and exceptions in
// EngineHost.Exceptions) so the host can tell whether a frame ran clean.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			EngineHost.Logs.Add(message != null ? message.ToString() : "Null");
		}

		public static void LogError(object message)
		{
			EngineHost.Logs.Add("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			EngineHost.Exceptions.Add(exception);
			EngineHost.Logs.Add("Exception: " + exception);
		}
	}
}
