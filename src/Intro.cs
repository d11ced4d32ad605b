using UnityEngine;
using System.Collections;

public class Intro : MonoBehaviour {
	const string disable = "Disable";

	bool calisiyor = false;

	UIPanel m_panel = null;

	UIPanel panel { get {
            if (m_panel == null) { m_panel = GetComponent<UIPanel>(); }
            return m_panel;
        }
    }

    void OnEnable () {
        panel.alpha = 1;
    }

	public void OnLevelSetted () {
		FadeOut(1, 2);
	}

	public void Refresh () {
		FadeOut (0.5f, 0.9f);
	}

	public void LongRefresh () {
		FadeOut(1.2f, 1f);
	}

	public void FadeOut (float duration, float delay) {
		panel.alpha = 1;

		StartCoroutine(Calis(duration, delay));
	}

	/// <summary>
	/// Disables the object 5 s after the fade ends plus another delay; for example, FadeOut(1,2)
	/// waits 2 s, fades for 1 s, then waits 8 s.
	/// </summary>
	IEnumerator Calis (float duration, float delay) {
		yield return Yielders.Get(delay);

		TweenAlpha.Begin(gameObject, duration, 0f, 0f);

		yield return Yielders.Get(duration + delay + 5);

		Disable ();
	}

	void Disable () {
		calisiyor = false;
		gameObject.SetActive (false);
	}
}
