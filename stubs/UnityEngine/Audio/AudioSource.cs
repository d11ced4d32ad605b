// Stand-in of the Unity engine (UnityEngine.AudioSource, audio module): no sound, but the play state is
// real: a clip plays for its length in unscaled time, a looping clip until it is stopped; Pause / UnPause
// hold and resume it; with no clip, Play does nothing.
namespace UnityEngine
{
	public partial class AudioSource : Behaviour
	{
		bool playing;
		bool paused;
		float startedAt;
		float pausedAt;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

		public bool isPlaying
		{
			get
			{
				if (!playing || paused) return false;
				if (!loop && Time.unscaledTime - startedAt >= clip.length) playing = false;
				return playing;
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
	}
}
