/*
 * Controls the pause overlay. Enabling it resets the sub-panels, opens the pause panel and fades
 * in over 0.5 s. TapToPlayClicked fades out over 0.3 s, resumes the game and deactivates the
 * overlay once the fade ends.
 */
using UnityEngine;

public class OnPauseUI : MonoBehaviour {
	[SerializeField] GameObject pausePanel;
	[SerializeField] GameObject tapToPlayPanel;
	[SerializeField] GameObject optionsPanel;

	MenuTree m_pauseTree;

	MenuTree pauseTree { get {
			if (m_pauseTree == null) { m_pauseTree = pausePanel.GetComponent<MenuTree> (); }
			return m_pauseTree;
		} }

	void OnEnable () {
		// Cancels a Disable still pending from a quick resume, so pausing again within 0.3 s does
		// not close the new overlay.
		CancelInvoke ("Disable");

		Reset ();

		if (pauseTree) {
			pauseTree.Open (true);
		} else {
			pausePanel.SetActive (true);
		}

		tapToPlayPanel.SetActive (false);
		
		optionsPanel.SetActive (false);

		TweenAlpha.Begin (this.gameObject, 0.5f, 1, 0);
	}

	public void TapToPlayClicked () {
		tapToPlayPanel.SetActive (false);

		TweenAlpha.Begin (this.gameObject, 0.3f, 0f, 0);

		Invoke ("Disable", 0.3f);

		// Resuming restores timeScale, so the Invoke above can run.
		Delegates.OnGamePaused (false);
	}

	void Reset () {
		pausePanel.SetActive (false);
		tapToPlayPanel.SetActive (false);
		optionsPanel.SetActive (false);
	}

	void Disable () {
		// Skipped when this component is disabled, which leaves the object and panels as they are.
		if (!this.enabled) { 
			return;
		}

		this.gameObject.SetActive (false);

		Reset ();
	}
}
