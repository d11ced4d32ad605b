// Stand-in of the Unity engine (UnityEngine.SendMessageOptions, core module).
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
