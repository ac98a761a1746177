// Stand-in for the Unity engine (UnityEngine): AudioListener's global settings, kept as set.
namespace UnityEngine
{
	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}
}
