// Stand-in of NGUI (TweenVolume): tweens the volume of the object's AudioSource.
using UnityEngine;

public partial class TweenVolume : UITweener
{
	public float from = 1f;
	public float to = 1f;

	AudioSource source { get { return GetComponent<AudioSource>(); } }

	protected override void OnUpdate(float f, bool isFinished)
	{
		source.volume = Mathf.Lerp(from, to, f);
	}

	public static TweenVolume Begin(GameObject go, float duration, float targetVolume)
	{
		TweenVolume comp = Begin<TweenVolume>(go, duration, 0f);
		comp.from = comp.source.volume;
		comp.to = targetVolume;
		comp.EndIfInstant();
		return comp;
	}
}
