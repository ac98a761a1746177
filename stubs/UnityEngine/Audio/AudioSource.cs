// Stand-in for the Unity engine (UnityEngine): plain data holder for AudioSource; what is played is recorded, nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		[field: SerializeField] public AudioClip clip { get; set; }
		[field: SerializeField] public float volume { get; set; } = 1f;
		[field: SerializeField] public bool loop { get; set; }
		[field: SerializeField] public float spatialBlend { get; set; }
		public bool isPlaying { get; private set; }

		// Every clip started by Play and PlayOneShot, the newest last.
		public List<AudioClip> PlayedClips { get; } = new List<AudioClip>();

		public void Play()
		{
			isPlaying = true;
			PlayedClips.Add(clip);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			PlayedClips.Add(clip);
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		// As Unity: a new object "One shot audio" at the point plays the clip and is destroyed after the clip's length.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			GameObject gameObject = new GameObject("One shot audio");
			gameObject.transform.position = position;
			AudioSource source = gameObject.AddComponent<AudioSource>();
			source.clip = clip;
			source.spatialBlend = 1f;
			source.volume = volume;
			source.Play();
			Object.Destroy(gameObject, clip.length);
		}
	}
}
