// Stand-in of the Unity engine (UnityEngine.AudioClip, audio module): a blank placeholder clip, with a
// name and no length; no sound.
namespace UnityEngine
{
	public partial class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}
}
