using System.Collections.Generic;
using UnityEngine;

public class RotationTweener : VOTweener 
{
	[SerializeField] Vector3 from = Vector3.zero;
	[SerializeField] Vector3 to = Vector3.zero;
	public bool quaternion;

	private TweenRotation tweener;
	
	Transform mTrans;
	public Transform cachedTransform{ get{ if (mTrans == null) mTrans = transform; return mTrans; } }

	UITable mTable;

	Quaternion convertToQuaternion(Vector3 euler)
	{
		return Quaternion.Euler (euler.x, euler.y, euler.z);
	}

	// Used to reset the starting state of the rotation tweener to starting rotation values
	private void ResetVals()
	{
		// The quaternion flag picks the way from is written; both ways set the world rotation.
		if (quaternion) {
			cachedTransform.rotation = convertToQuaternion (from);
		} else {
			cachedTransform.eulerAngles = from;
		}
	}

	// Set the start value the first time the tweener is run on this TweenRotation
	void OnEnable()
	{
		ResetVals(); // set the starting rotation at start
		if(!manual){
			Tween ();
		}
	}

	// Manage a new rotation tween from 
	public void NewTween(Vector3 m_to, float m_duration, float m_delay = 0f, bool m_quaternionLerp = false, UITweener.Style m_style = UITweener.Style.Once, EventDelegate action = null)
	{
		// The Euler angles are converted, so e.g. (0, 90, 0) becomes a 90 degree turn about Y.
		tweener = TweenRotation.Begin(gameObject, m_duration, convertToQuaternion(m_to));
		
		tweener.delay = m_delay;
		tweener.style = m_style;
		tweener.method = method;
		tweener.animationCurve = animationCurve;
		// Sets quaternion lerp for this tween only; the quaternion field is unchanged.
		tweener.quaternionLerp = m_quaternionLerp;
		
		tweener.onFinished.Add (action);
	}

	// Runs the rotation tween with the set values
	public void Tween()
	{
		tweener = TweenRotation.Begin(gameObject, duration, convertToQuaternion(to));
		tweener.delay = delay;
		tweener.style = style;
		tweener.method = method;
		tweener.animationCurve = animationCurve;
		// With quaternion off, Euler angles are lerped, so spins over 180 degrees follow the given
		// angles.
		tweener.quaternionLerp = quaternion;
		tweener.onFinished = new List<EventDelegate> (onFinish);
	}

	// Runs the rotation tween in reverse direction
	public void Reverse(float m_delay = -1f)
	{
		// -1 means use the configured delay; any other value replaces it.
		if(m_delay == -1f)
			m_delay = delay;

		tweener = TweenRotation.Begin(gameObject, duration, convertToQuaternion(from));
		tweener.delay = m_delay;
		tweener.style = style;
		tweener.method = method;
		tweener.animationCurve = animationCurve;
		tweener.quaternionLerp = quaternion;
	}

	public void Hide()
	{
		gameObject.SetActive (false);
	}

	public void ReverseAndHide(float reverseDelay = -1f, float hideDelay = 0f)
	{
		Reverse (reverseDelay);

		//hide too
		Invoke("Hide", duration + (reverseDelay == -1f ? delay : reverseDelay) + hideDelay);
	}
}
