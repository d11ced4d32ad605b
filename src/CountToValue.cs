using UnityEngine;
using System.Collections;
using System;

public class CountToValue : MonoBehaviour
{
	public UILabel label;		//the lab to manipulate
	float duration = 1.5f;		//duration, for counting
	long score;					//final score to count to
	IEnumerator saydir;			//cache iterator so we can stall on disable

	Func<int, string> m_formatterFunc;

	void OnEnable()
	{
		m_formatterFunc = Custom.ToCurrency;
		// Shows the last counted score with the currency formatter, so a re-enabled label does not
		// show stale text.
		label.text = m_formatterFunc (Custom.ToInt32(score));
	}
		
	// Method to interpolate the score to our target value
	public void SetValue(long targetValue, Func<int, string> formatterFunc)
	{
		if (gameObject.activeInHierarchy) {
			StartCoroutine (SetVal(targetValue, formatterFunc));	
		}
	}

	/// <summary>
	/// Sets the final value after a 0.4s pause with no counting animation.
	/// </summary>
	IEnumerator SetVal(long targetValue, Func<int, string> formatterFunc)
	{
		m_formatterFunc = formatterFunc;

		yield return Yielders.Get (0.4f);

		// Checked again because the object may have been deactivated during the pause.
		if (gameObject.activeInHierarchy) {
			label.text = formatterFunc (Custom.ToInt32(targetValue));
		}
	}

	long cachedTargetValue;
	Func<int, string> cachedFormatterFunc;

	public void PrepareCounting(long targetValue, Func<int, string> formatterFunc)
	{
		m_formatterFunc = formatterFunc;
		cachedTargetValue = targetValue;
		cachedFormatterFunc = formatterFunc;
	}

	public void StartPreparedCounting()
	{
		// The prepared count starts with no delay.
		saydir = CountTo(0, cachedTargetValue, cachedFormatterFunc);
		StartCoroutine (saydir);
	}

	public void StartCounting(long targetValue, float delay, Func<int, string> formatterFunc)
	{
		m_formatterFunc = formatterFunc;
		//for better control, keep calling a new coroutine rather than extending the existing one
		saydir = CountTo(delay, targetValue, formatterFunc);
		StartCoroutine (saydir);
	}

	public void Stop()
	{
		try{
			StopCoroutine (saydir);
		} catch {
			// Fallback for when no iterator was stored; stopping by name does not stop coroutines
			// started from an IEnumerator.
			StopCoroutine ("CountTo");
		}
	}

	IEnumerator CountTo(float delay, long target, Func<int, string> formatterFunc = null)
	{
		//wait for some time, if any - avoid if no wait - caching issues
		if (delay > 0) {
			yield return Yielders.Get (delay);
		}

		// Counting always starts from zero, whatever score was shown before.
		score = 0;

		//smart check - dont apply if target if equal to the current value - might be needed at initialization
		if (target == score) {
			// Nothing to count when the target is zero; the label shows it at once.
			label.text = formatterFunc(Custom.ToInt32(score));
			StopCoroutine (CountTo (delay, target));
			yield break;
		}

		//cache initial scores
		long start = score;

		//play the audio
		AudioController.Instance.Counter (true);

		//counting loop
		float timer = 0f;
		while (timer < duration) {
			// A failure while updating the label skips that frame but keeps the timer running.
			try {
				//lerp scores
				score = (long)Mathf.Lerp (start, target, timer/duration);
				//set score
				label.text = formatterFunc(Custom.ToInt32(score));
			}
			catch {
				//sometimes, counter stops or dm closes - in such cases, dont change anything in UI
			}

			yield return null;
			timer += Time.deltaTime;
		}

		//stop and kill the audio - as the counter is now complete
		try{
			AudioController.Instance.Counter(false);
		}catch {}

		//set final score and sync
		score = target;
		label.text = formatterFunc(Custom.ToInt32(score));

		//kill the coroutine
		StopCoroutine (CountTo (delay, target));
	}

	void OnDisable()
	{
		try{
			Stop ();
		}catch{}

		try{
			StopCoroutine("SetVal");
		}catch{}

		try{
			// Stops the counter sound even if the count was cut short.
			AudioController.Instance.Counter(false);
		}catch{}
	}
}
