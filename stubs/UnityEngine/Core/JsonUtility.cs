// Stand-in for the Unity engine (UnityEngine): JsonUtility, handed on to System.Text.Json (fields included).
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, Options);
		}
	}
}
