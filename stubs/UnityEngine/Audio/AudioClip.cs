// Stand-in for the Unity engine (UnityEngine): plain data holder for AudioClip (a blank clip is 0 seconds long).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; internal set; }
	}
}
