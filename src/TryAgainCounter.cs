/*
 * Counts down the continue offer. After delay seconds it lowers the time each frame, ticks a sound
 * about once per second, and shows the seconds rounded up, so 9.3 shows as 10. At zero it moves a
 * level in Timeout to GameOver. StopCounter holds it at full time, and Restart resets both the
 * timer and the delay.
 */
using UnityEngine;

public class TryAgainCounter : MonoBehaviour {
	[SerializeField] float delay = 3;
	[SerializeField] float time = 10;

	bool stopCounter;
	float m_time;
	UILabel label;
	float counter;
	float audioTime;

	public void StopCounter () {
		stopCounter = true;
	}

	void OnEnable () {
		stopCounter = false;

		label = GetComponent<UILabel> ();

		m_time = time;
		counter = 0;
		audioTime = 0;
		label.text = string.Format ("{0:00}", time);
	}

	void Update () {
		if (stopCounter) {
			m_time = time;
			return;
		}

		if (!gameObject.activeSelf || !this.enabled) { return; }

		counter += Time.deltaTime;
		if (counter < delay) { return; }

		if (m_time <= 0) {
			if (LevelManager.Instance.levelState.Equals (LevelState.Timeout)) {
				LevelManager.Instance.ChangeLevelState (LevelState.GameOver);
			}
			return;
		}

		m_time -= Time.deltaTime;

		audioTime += Time.deltaTime;

		if (audioTime >= 1) {
			AudioController.Instance.TimeCounter (true);
			audioTime = 0;
		}

		label.text = string.Format ("{0:00}", Mathf.Ceil (m_time));
	}

	public void Restart () {
		m_time = time;
		counter = 0;
		stopCounter = false;
	}
}
