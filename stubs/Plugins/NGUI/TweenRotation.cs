// Stand-in of NGUI (TweenRotation): tweens the object's local rotation between two sets of Euler angles,
// angle by angle, or along the shortest turn when quaternionLerp.
using UnityEngine;

public partial class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool quaternionLerp = false;

	protected override void OnUpdate(float f, bool isFinished)
	{
		transform.localRotation = quaternionLerp
			? Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), f)
			: Quaternion.Euler(new Vector3(Mathf.Lerp(from.x, to.x, f), Mathf.Lerp(from.y, to.y, f), Mathf.Lerp(from.z, to.z, f)));
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = Begin<TweenRotation>(go, duration, 0f);
		comp.from = comp.transform.localRotation.eulerAngles;
		comp.to = rot.eulerAngles;
		comp.EndIfInstant();
		return comp;
	}
}
