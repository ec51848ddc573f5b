// Stands in for the Unity engine's audio (AudioSource, AudioClip, AudioListener): nothing is heard;
// a source only keeps what it is set to play (clip, loop, volume).
namespace UnityEngine {
	public class AudioClip : Object { }

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public void Play() { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
}
