using UnityEngine;
using System.Collections;

public class ColorTweener : VOTweener
{
	[SerializeField] Color from = Color.white;
	[SerializeField] Color to = Color.white;

	TweenColor tweener;

	UIWidget mWidget;
	Material mMat;
	Light mLight;
	SpriteRenderer mSr;

	bool mCached = false;
	/// <summary>
	/// Uses the first match in order: widget, SpriteRenderer, Renderer material, Light, then a
	/// child widget.
	/// </summary>
	void Cache(){
		mCached = true;

		mWidget = GetComponent<UIWidget>();
		if(mWidget != null){
			return;
		}

		mSr = GetComponent<SpriteRenderer> ();
		if (mSr != null) {
			return;
		}

		Renderer renderer = GetComponent<Renderer> ();
		if (renderer != null) {
			// Copies the material for this renderer only, so colour changes do not leak to other
			// objects that share it.
			mMat = renderer.material;
			return;
		}

		mLight = GetComponent<Light> ();
		if (mLight == null) {
			// The child widget is searched for only when no Light is on this object.
			mWidget = GetComponentInChildren<UIWidget> ();
		}
	}

	// Used to reset the starting state of the color tweener to starting color values
	public void ResetVals()
	{
		// Lookup runs once; components added later are not seen.
		if (!mCached) {
			Cache ();
		}

		if (mWidget != null) {
			mWidget.color = from;
		}

		if (mSr != null) {
			mSr.color = from;
		}

		if (mMat != null) {
			mMat.color = from;
		}

		if (mLight != null) {
			mLight.color = from;
		}
	}

	// Set the start value the first time the tweener is run on this colortweener
	public void OnEnable()
	{
		//set starting state
		ResetVals ();

		//start tween
		if (!manual) {
			Tween ();
		}
	}

	// Manage a new color tween from 
	public void NewTween(Color m_to, float m_duration, float m_delay = 0f, UITweener.Style m_style = UITweener.Style.Once, EventDelegate action = null)
	{
		// Starts from whatever colour the target has now; from is not applied here.
		tweener = TweenColor.Begin(gameObject, m_duration, m_to);

		tweener.delay = m_delay;
		tweener.style = m_style;
		tweener.method = method;
		tweener.animationCurve = animationCurve;

		tweener.onFinished.Add (action);
	}

	// Runs the color tween with the set values
	public void Tween()
	{
		tweener = TweenColor.Begin(gameObject, duration, to);
		tweener.delay = delay;
		tweener.style = style;
		tweener.method = method;
		tweener.animationCurve = animationCurve;
		tweener.onFinished = new System.Collections.Generic.List<EventDelegate> (onFinish);

		// A positive timer makes the colour swing back and forth every timer seconds until disable
		// stops the coroutine.
		if (timer > 0) {
			// Each call restarts the loop, so only one runs at a time.
			StopCoroutine ("PeriodicTweener");
			StartCoroutine ("PeriodicTweener");
		}
	}

	// Runs the color tween in reverse direction
	public void Reverse(float m_delay = -1f)
	{
		// -1 means use the configured delay; any other value replaces it.
		if(m_delay == -1f)
			m_delay = delay;

		tweener = TweenColor.Begin(gameObject, duration, from);
		tweener.method = method;
		tweener.animationCurve = animationCurve;
		tweener.delay = m_delay;
		tweener.style = style;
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

	IEnumerator PeriodicTweener()
	{
		while (true) {
			yield return Yielders.Get (timer);
			// The reverse always plays once so it ends at the start colour before the next forward
			// play.
			tweener.style = UITweener.Style.Once;
			tweener.PlayReverse ();

			yield return Yielders.Get (timer);
			tweener.style = style;
			tweener.PlayForward ();
		}
	}
}
