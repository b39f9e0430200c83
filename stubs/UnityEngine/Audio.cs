// Stand-in for the Unity engine's AudioSource, AudioClip and AudioListener (host program, not rebuilt): play state is stored, no sound is made.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		bool playing;

		// stand-in: the last PlayOneShot, for tests
		public AudioClip lastOneShot;
		public float lastOneShotVolume;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1f;

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			lastOneShot = clip;
			lastOneShotVolume = volumeScale;
		}
	}

	public sealed class AudioClip : Object
	{
	}

	public sealed class AudioListener : Behaviour
	{
		public static bool pause { get; set; }

		internal static void Clear()
		{
			pause = false;
		}
	}
}
