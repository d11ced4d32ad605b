using UnityEngine;
using System.Collections.Generic;

public class PositionTweener : VOTweener
{
	[SerializeField] Vector3 from = Vector3.zero;
	[SerializeField] Vector3 to = Vector3.one;
	public bool worldSpace;

	TweenPosition tweener;

	Transform mTrans;
	public Transform cachedTransform{ get{ if (mTrans == null) mTrans = transform; return mTrans; } }

	UITable mTable;

	// Used to reset the starting state of the position tweener to starting position values
	private void ResetVals()
	{
		if (worldSpace) {
			cachedTransform.position = from;
		} else {
			// worldSpace decides whether from is a world position or a position relative to the
			// parent.
			cachedTransform.localPosition = from;
		}
	}

	// Set the start value the first time the tweener is run on this TweenPosition
	void OnEnable()
	{
		//set starting state
		ResetVals ();

		//start tween
		if (!manual) {
			Tween ();
		}
	}

	// Manage a new position tween from 
	public void NewTween(Vector3 m_to, float m_duration, float m_delay = 0f, bool m_worldSpace = false, UITweener.Style m_style = UITweener.Style.Once, EventDelegate action = null)
	{
		// Starts from the current position; from is not applied for a new tween.
		tweener = TweenPosition.Begin(gameObject, m_duration, m_to);

		tweener.delay = m_delay;
		tweener.style = m_style;
		tweener.method = method;
		tweener.animationCurve = animationCurve;
		// This sets the space for this tween only; the worldSpace field is unchanged.
		tweener.worldSpace = m_worldSpace;

		tweener.onFinished.Add (action);
	}

	// Runs the position tween with the set values
	public void Tween()
	{
		tweener = TweenPosition.Begin(gameObject, duration, to);
		tweener.delay = delay;
		tweener.style = style;
		tweener.method = method;
		tweener.animationCurve = animationCurve;
		tweener.worldSpace = worldSpace;
		tweener.onFinished = new List<EventDelegate> (onFinish);
	}

	// Runs the position tween in reverse direction
	public void Reverse(float m_delay = -1f)
	{
		// -1 means use the configured delay; any other value replaces it.
		if(m_delay == -1f)
			m_delay = delay;

		tweener = TweenPosition.Begin(gameObject, duration, from);
		tweener.delay = m_delay;
		tweener.style = style;
		tweener.method = method;
		tweener.animationCurve = animationCurve;
		tweener.worldSpace = worldSpace;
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
