/*
 * Shows one cup's score as a time. If Set marked the cup as won, the highlight blinks when the
 * object is enabled; otherwise the highlight is hidden. Set must run before enabling for the flag
 * to count.
 */
using UnityEngine;
using System.Collections;

public class LicenseResultCup : MonoBehaviour {
	[SerializeField] UILabel score;
	[SerializeField] UIWidget selected;

	bool isSelected;

	public void Set (float m_score, bool m_isSelected = false) {
		score.text = Custom.Time2String (m_score);
		isSelected = m_isSelected;
	}

	void OnEnable () {
		if (isSelected) {
			StartCoroutine (AnimateSelected ()); 
		} else {
			selected.alpha = 0;
		}
	}

	IEnumerator AnimateSelected () {
		int sayi = 0;

		// Plays five blinks of 0.45 s each (alpha 0.3 for 0.25 s, then 0.1 for 0.2 s), about 2.25
		// s in all, after which the highlight stays at 0.3.
		while (sayi < 5) {
			selected.alpha = 0.3f;
			yield return Yielders.Get (0.25f);
			selected.alpha = 0.1f;
			sayi++;
			yield return Yielders.Get (0.2f);
		}

		selected.alpha = 0.3f;
	}
}
