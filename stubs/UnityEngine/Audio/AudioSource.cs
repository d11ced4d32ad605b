// Stand-in of the Unity engine (UnityEngine.AudioSource and AudioListener, audio module): no sound, but
// the play state is real: a clip plays for its length (divided by pitch) in unscaled time, or until
// stopped; looping clips play until stopped; Pause / UnPause hold and resume the play position.
namespace UnityEngine
{
	public sealed partial class AudioListener
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public partial class AudioSource : Behaviour
	{
		bool playing;
		bool paused;
		float startedAt;
		float pausedAt;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;

		// Seconds since the clip started, paused time left out.
		float elapsed { get { return (paused ? pausedAt : Time.unscaledTime) - startedAt; } }

		public bool isPlaying
		{
			get
			{
				if (!playing || paused) return false;
				if (!loop && elapsed * pitch >= clip.length) playing = false;
				return playing;
			}
		}

		public float time
		{
			get
			{
				if (!playing || clip == null || clip.length <= 0f) return 0f;
				float t = elapsed * pitch;
				return loop ? t % clip.length : Mathf.Min(t, clip.length);
			}
		}

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			paused = false;
			startedAt = Time.unscaledTime;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
		}

		public void Pause()
		{
			if (!playing || paused) return;
			paused = true;
			pausedAt = Time.unscaledTime;
		}

		public void UnPause()
		{
			if (!paused) return;
			startedAt += Time.unscaledTime - pausedAt;
			paused = false;
		}

		// No sound: a one-shot leaves nothing to keep.
		public void PlayOneShot(AudioClip clip) { }

		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
}
