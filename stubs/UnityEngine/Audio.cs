// Stands in for the Unity engine's audio (AudioSource, AudioClip, AudioListener): nothing is heard;
// a source only remembers what it was asked to play.
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object { }

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		// The clips given to PlayOneShot, in order.
		public List<AudioClip> oneShots = new List<AudioClip>();
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
	}
}
