// Stand-in of NGUI (UITweener): the base of the tweens. While enabled, a tween moves its value from
// "from" to "to" over duration seconds after delay seconds (counted from Begin), through animationCurve;
// ignoreTimeScale (default on) runs it on unscaled time, so it also runs while the game is paused.
// Style Once stops at the end (the component disables itself, then runs onFinished); Loop starts over;
// PingPong goes back and forth. PlayForward / PlayReverse set the direction and switch it on.
using System.Collections.Generic;
using UnityEngine;

public abstract partial class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong
	}

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public AnimationCurve animationCurve = DefaultCurve();
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mStartTime;
	float mFactor;
	float mDirection = 1f;

	static AnimationCurve DefaultCurve()
	{
		return new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	}

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime)
			return;

		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
		if (style == Style.Loop)
		{
			if (mFactor > 1f)
				mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mDirection = -mDirection;
			}
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	public void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(f) : f, isFinished);
	}

	// Sets the value for f (0 = from, 1 = to).
	protected abstract void OnUpdate(float f, bool isFinished);

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	// Back to the start of the current direction; the delay counts again.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	// The tween of type T on go (added if missing), restarted forward from 0 with these settings: style
	// Once, the default curve, no onFinished.
	protected static T Begin<T>(GameObject go, float duration, float delay) where T : UITweener
	{
		T comp = NGUITools.AddMissingComponent<T>(go);
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.duration = duration;
		comp.delay = delay;
		comp.style = Style.Once;
		comp.animationCurve = DefaultCurve();
		comp.onFinished.Clear();
		comp.enabled = true;
		return comp;
	}

	// A tween begun with no duration jumps to its end at once.
	protected void EndIfInstant()
	{
		if (duration <= 0f)
		{
			Sample(1f, true);
			enabled = false;
		}
	}
}
