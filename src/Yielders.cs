/*
 * Caches Unity yield instructions so coroutines can reuse one instance per wait kind and per
 * seconds value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class Yielders {
	static Dictionary<float, WaitForSeconds> _timeInterval = new Dictionary<float, WaitForSeconds>(100);
	static WaitForEndOfFrame _endOfFrame = new WaitForEndOfFrame();
	static WaitForFixedUpdate _fixedUpdate = new WaitForFixedUpdate();

	public static WaitForEndOfFrame EndOfFrame {
		get { return _endOfFrame; }
	}

	public static WaitForFixedUpdate FixedUpdate {
		get { return _fixedUpdate; }
	}

	/// <summary>
	/// The cache is keyed by the exact float and never evicted, so each distinct duration adds one
	/// permanent entry.
	/// </summary>
	public static WaitForSeconds Get(float seconds) {
		if (!_timeInterval.ContainsKey(seconds))
			_timeInterval.Add(seconds, new WaitForSeconds(seconds));
		return _timeInterval[seconds];
	}

	/// <summary>
	/// Polls RealTime.time once per frame, and a zero or negative time ends at once without
	/// yielding.
	/// </summary>
	public static IEnumerator WaitForRealSeconds(float time) {
		float start = RealTime.time;
		while (RealTime.time < start + time){
			yield return null;
		}
	}
}
