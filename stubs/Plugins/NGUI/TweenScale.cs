// Stand-in of NGUI (TweenScale): tweens the object's local scale.
using UnityEngine;

public partial class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f, bool isFinished)
	{
		transform.localScale = Vector3.Lerp(from, to, f);
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration, 0f);
		comp.from = comp.transform.localScale;
		comp.to = scale;
		comp.EndIfInstant();
		return comp;
	}
}
