/*
 * Runs the start countdown. On enable it turns all lights off, or simply deactivates itself if the
 * level has already started. Otherwise a coroutine steps through the lights once per second with a
 * tick sound. It then switches the level to Started, plays the go sound and hides itself a second
 * later.
 */
using System.Collections;
using UnityEngine;

public class CounterUI : MonoBehaviour {
	[SerializeField] GameObject[] lights;

	private int counter;
	/// <summary>
	/// Passed to StartCoroutine, so the coroutine is found by the method name CountDown.
	/// </summary>
	private string countDownFunc = "CountDown";
	private bool levelStarted;

	void OnEnable () {
		if (LevelManager.Instance != null &&
			LevelManager.Instance.levelState == LevelState.Started) {
			TurnLights (false);
			this.gameObject.SetActive (false);
		}

		counter = 0;
		levelStarted = false;
		ResetLights ();

		// This is false when the started check above deactivated the object, so no countdown runs
		// once the level is under way.
		if (this.gameObject.activeInHierarchy)
			StartCoroutine (countDownFunc);
	}

	void ResetLights () {
		TurnLights (false);
	}

	IEnumerator CountDown () {
		yield return Yielders.Get (2.2f);

		lights [counter].SetActive (true);
		// There are three iterations, so lights 0, 1 and 2 each stay lit for one second. Light 3
		// is lit after the last tick only if the array has four or more entries.
		while (counter < 3) {
			AudioController.Instance.TimeCounter (true);
			yield return Yielders.Get (1);

			lights [counter].SetActive (false);
			counter++;
			if (lights.Length > counter)
				lights [counter].SetActive (true);
		}

		// The levelStarted flag makes the level start only once, even if the countdown runs more
		// than once.
		if (!levelStarted) {
			levelStarted = true;
			AudioController.Instance.TimeCounter (false);
			AudioController.Instance.Go (true);
			LevelManager.Instance.ChangeLevelState (LevelState.Started);
		}

		yield return Yielders.Get (1);

		TurnLights (false);

		this.gameObject.SetActive (false);

		yield break;
	}

	private void TurnLights(bool on) {
		for (int i = 0; i < lights.Length; i++) {
			lights [i].SetActive (on);
		}
	}	
}
