using UnityEngine;
using System.Collections.Generic;

public class AlphaTweener : VOTweener 
{
	[SerializeField] float from = 0f;
	[SerializeField] float to = 1f;
	[SerializeField] bool playOnce;

	bool firstBoot = true;
	string tweenFunc = "Tween";
	bool played;

	bool mCached = false;
	UIRect mRect;
	Material mMat;
	SpriteRenderer mSr;

	void Cache()
	{
		// Components are looked up only once; ones added later are not picked up.
		if (mCached) {
			return;
		}
		mCached = true;

		mRect = GetComponent<UIRect>();
		mSr = GetComponent<SpriteRenderer> ();

		// A material or child UIRect is searched for only when no UIRect or SpriteRenderer is on
		// this object.
		if (mRect == null && mSr == null) {
			Renderer renderer = GetComponent<Renderer> ();
			if (renderer != null) {
				// This copies the material for this renderer only, so changing alpha does not
				// affect other objects that share it.
				mMat = renderer.material; //get the new material intance, not shared
			}

			//avoid mRect fetching if mat is found
			if (mMat == null) {
				mRect = GetComponentInChildren<UIRect> ();
			}
		}
	}

	// Used to reset the starting state of the alpha tweener to starting position values
	public void ResetVals()
	{
		//return if played once - for better optimization on lobby
		if (playOnce && played) {
			return;
		}

		//cache components
		Cache ();

		if (mRect != null) {
			mRect.alpha = from;
		}
		
		if (mSr != null) {
			Color spriteColor = mSr.color;
			spriteColor.a = from;
			mSr.color = spriteColor;
		}
		
		if (mMat != null) {
			Color matColor = mMat.color;
			matColor.a = from;
			mMat.color = matColor;
		}
	}

	public void SetToLastState()
	{
		Cache ();

		if (mRect != null) {
			mRect.alpha = to;
		}

		if (mSr != null) {
			Color spriteColor = mSr.color;
			spriteColor.a = to;
			mSr.color = spriteColor;
		}

		if (mMat != null) {
			Color matColor = mMat.color;
			matColor.a = to;
			mMat.color = matColor;
		}
	}

	// Start the tween on enable unless manual
	void OnEnable()
	{
		if (!manual) {
			Tween ();
		}
	}

	void OnDisable()
	{
		// Restores the start alpha so the next enable fades in from the beginning.
		ResetVals ();
	}

	// Manage a new alpha tween from 
	public void NewTween(float m_to, float m_duration, float m_delay = 0f, UITweener.Style m_style = UITweener.Style.Once, EventDelegate action = null)
	{
		ResetVals ();
		// The start alpha is applied first; the tween then runs from that value to m_to.
		TweenAlpha tw = TweenAlpha.Begin(gameObject, m_duration, m_to, 0f);
		
		tw.delay = m_delay;
		tw.style = m_style;
		tw.method = method;
		tw.animationCurve = animationCurve;

		// A null action is still added to the finish list.
		tw.onFinished.Add (action);
	}


	// Runs the alpha tween with the set values
	public void Tween()
	{
		if (playOnce && played) {
			return;
		}

		ResetVals ();
		TweenAlpha tw = TweenAlpha.Begin(gameObject, duration, to, 0f);
		tw.delay = delay;
		tw.style = style;
		tw.method = method;
		tw.animationCurve = animationCurve;
		// The list is copied so the tween's finish list and onFinish do not share changes.
		tw.onFinished = new List<EventDelegate> (onFinish);
		// Marks as played only for playOnce tweens, so other tweens replay each time.
		played = playOnce;
	}

	// Runs the alpha tween in reverse direction
	public void Reverse(float m_delay = -1f)
	{
		// -1 means use the configured delay; other values, including 0, replace it.
		if(m_delay == -1f)
			m_delay = delay;
		
		TweenAlpha tw = TweenAlpha.Begin(gameObject, duration, from, 0f);
		tw.method = method;
		tw.animationCurve = animationCurve;
		tw.delay = m_delay;
		tw.style = style;
	}

	public void Hide()
	{
		gameObject.SetActive (false);
	}

	public void ReverseAndHide(float reverseDelay = -1f, float hideDelay = 0f)
	{
		// Starts from the end alpha, so the reverse tween fades back to the start alpha.
		SetToLastState ();

		Reverse (reverseDelay);

		//hide too
		Invoke("Hide", duration + (reverseDelay == -1f ? delay : reverseDelay) + hideDelay);
	}
}
