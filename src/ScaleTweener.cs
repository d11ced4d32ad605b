using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScaleTweener : VOTweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	TweenScale tweener;

	private const string hideFunc = "Hide";

	Transform mTrans;
	public Transform cachedTransform{ get{ if (mTrans == null) mTrans = transform; return mTrans; } }

	UITable mTable;

	// Used to reset the starting state of the scale tweener to starting scale values
	public void ResetVals()
	{
		cachedTransform.localScale = from;
	}

	// Set the start value the first time the tweener is run on this TweenScale
	void OnEnable()
	{
		//set starting state
		ResetVals ();

		//start tween
		if (!manual) {
			// Tweens that start on enable are never hidden when they finish.
			Tween (false);
		}
	}

	void OnDisable()
	{
		try{
			// Puts the scale back to from so the next enable starts from the beginning.
			ResetVals ();
		}catch{}
	}

	// Manage a new scale tween from 
	public void NewTween(Vector3 m_to, float m_duration, float m_delay = 0f, UITweener.Style m_style = UITweener.Style.Once, EventDelegate action = null)
	{
		tweener = TweenScale.Begin(gameObject, m_duration, m_to);

		tweener.delay = m_delay;
		tweener.style = m_style;
		tweener.method = method;
		tweener.animationCurve = animationCurve;
		
		tweener.onFinished.Add (action);
	}

	// Runs the scale tween with the set values
	public void Tween(bool hide = false)
	{
		//cancel
		CancelInvoke (hideFunc);

		//run tween
		tweener = TweenScale.Begin(gameObject, duration, to);
		tweener.delay = delay;
		tweener.style = style;
		tweener.method = method;
		tweener.animationCurve = animationCurve;
		tweener.onFinished = new List<EventDelegate> (onFinish);

		//handle periodic
		if (timer > 0) {
			// Each call restarts the periodic loop, so only one runs at a time.
			StopCoroutine ("PeriodicTweener");
			StartCoroutine ("PeriodicTweener");
		}

		if(hide) {
			Invoke(hideFunc, duration + delay);
		}
	}

	// Runs the scale tween in reverse direction
	public void Reverse(float m_delay = -1f)
	{
		if(m_delay == -1f)
			m_delay = delay;

		tweener = TweenScale.Begin(gameObject, duration, from);
		tweener.delay = m_delay;
		tweener.method = method;
		tweener.animationCurve = animationCurve;
		tweener.style = style;
	}

	public void Hide()
	{
		gameObject.SetActive (false);

		//reset for behaviour
		ResetVals ();
	}

	public void ReverseAndHide(float reverseDelay = -1f, float hideDelay = 0f)
	{
		Reverse (reverseDelay);

		//hide too
		Invoke(hideFunc, duration + (reverseDelay == -1f ? delay : reverseDelay) + hideDelay);
	}

	IEnumerator PeriodicTweener()
	{
		while (true) {
			yield return Yielders.Get (timer);
			// The reverse plays once so it ends at the start scale before the next forward play.
			tweener.style = UITweener.Style.Once;
			tweener.PlayReverse ();

			yield return Yielders.Get (timer);
			tweener.style = style;
			tweener.PlayForward ();
		}
	}
}
