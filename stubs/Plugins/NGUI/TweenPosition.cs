// Stand-in of NGUI (TweenPosition): tweens the object's local position, or its world position when
// worldSpace.
using UnityEngine;

public partial class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace = false;

	Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set
		{
			if (worldSpace)
				transform.position = value;
			else
				transform.localPosition = value;
		}
	}

	protected override void OnUpdate(float f, bool isFinished)
	{
		value = Vector3.Lerp(from, to, f);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration, 0f);
		comp.from = comp.value;
		comp.to = pos;
		comp.EndIfInstant();
		return comp;
	}
}
