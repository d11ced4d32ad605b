// Stand-in of NGUI (NGUITools): the helpers the game calls. PlaySound has no sound to play.
using UnityEngine;

public static partial class NGUITools
{
	public static T AddMissingComponent<T>(GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		return comp;
	}

	// No sound: there is no source to answer with.
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		return null;
	}

	// The camera that draws the layer: UI cameras (with a UICamera) first, then any other.
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		Camera[] cameras = Object.FindObjectsOfType<Camera>();
		foreach (Camera cam in cameras)
			if ((cam.cullingMask & mask) != 0 && cam.GetComponent<UICamera>() != null)
				return cam;
		foreach (Camera cam in cameras)
			if ((cam.cullingMask & mask) != 0)
				return cam;
		return null;
	}
}
