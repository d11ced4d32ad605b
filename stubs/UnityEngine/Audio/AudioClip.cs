// Stand-in of the Unity engine (UnityEngine.AudioClip, audio module): a clip's name and length; no sound.
namespace UnityEngine
{
	public partial class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }

		public float length { get { return frequency > 0 ? samples / (float)frequency : 0f; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.samples = lengthSamples;
			clip.channels = channels;
			clip.frequency = frequency;
			return clip;
		}
	}
}
