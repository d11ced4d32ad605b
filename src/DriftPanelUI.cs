/*
 * Shows the running score of a drift and its outcome. SetDriftPoint takes the running total,
 * undoes any end-of-drift effects and makes the panel visible at once. DriftEnded pops and fades
 * the points, plays a sound, and shows a prize title when LevelManager reports a won prize.
 * DriftFailed shows a localized crash text instead. Both endings fade the panel out over 0.4 s,
 * and the next SetDriftPoint brings it back.
 */
using UnityEngine;

public class DriftPanelUI : MonoBehaviour {
	[SerializeField] UILabel currentDriftPoints = null;
	[SerializeField] UILabel currentDriftPoints2 = null;
	[SerializeField] UILabel driftTitle = null;
	[SerializeField] UISprite bg = null;

	[SerializeField] Color32 orgColor = new Color32 (255, 109, 30, 255);
	[SerializeField] Color32 prizeColor = new Color32 (253, 39, 255, 255);

	UIWidget m_widget = null;

	string hideFunc = "Hide";

	float fillSpeed = 0.8f;

	UIWidget widget {
		get {
			if (m_widget == null) { m_widget = GetComponent<UIWidget> (); }
			return m_widget;
		}
	}

	Vector3 effectScale = new Vector3 (2.2f, 2.2f, 2.2f);

	public void SetDriftPoint (float drift) {
		ResetEffects ();

		string score = drift.ToCurrency ();
		// Both labels get the same text, so they stay in step.
		currentDriftPoints.text = currentDriftPoints2.text = score;

		widget.alpha = 1;
	}

	public void DriftFailed () {
		string score = Custom.GetLocalizeStr ("CRASH", string.Empty);
		currentDriftPoints.text = currentDriftPoints2.text = score;

		Hide ();
	}

	public void DriftEnded () {
		DoPointEffect ();

		bool prized = LevelManager.Instance.stat.wonDriftPrize;
			
		if (prized) {
			PrizeEffector (LevelManager.Instance.stat.driftPrizeType);
		}

		Hide ();
	}

	void Show () {
		TweenAlpha.Begin (this.gameObject, 0.1f, 1f, 0);
	}

	public void Hide () {
		TweenAlpha.Begin (this.gameObject, 0.4f, 0f, 0);
	}

	/// <summary>
	/// Undoes the scale and alpha set by DoPointEffect and the title, font size and background
	/// color set by PrizeEffector, so each new drift starts from the default look.
	/// </summary>
	void ResetEffects () {
		currentDriftPoints.gameObject.transform.localScale = Vector3.one;
		currentDriftPoints.alpha = 1;

		driftTitle.text = Custom.GetLocalizeStr ("DRIFT", string.Empty);

		bg.color = orgColor;

		driftTitle.fontSize = 50;
	}

	void DoPointEffect () {
		TweenScale.Begin (currentDriftPoints.gameObject, 0.2f, effectScale);

		// The fade starts 0.15 s after the scale-up begins and lasts 0.3 s, so the enlarged points
		// are gone by about 0.45 s.
		TweenAlpha.Begin (currentDriftPoints.gameObject, 0.3f, 0.0f, 0).delay = 0.15f;

		AudioController.Instance.DriftEarned (true);
	}

	void PrizeEffector (DriftPrizeType prizeType) {
		string text = string.Empty;

		// Longer titles get smaller fonts: 50 for PERFECT, 45 for EXCELLENT and 40 for
		// OUTSTANDING. The English word is also the localization key.
		switch (prizeType) {
			case DriftPrizeType.Perfect:
				driftTitle.fontSize = 50;
				text = "PERFECT";
				break;
			case DriftPrizeType.Excellent:
				driftTitle.fontSize = 45;
				text = "EXCELLENT";
				break;
			case DriftPrizeType.Outstanding:
				driftTitle.fontSize = 40;
				text = "OUTSTANDING";
				break;
		}

		TweenColor.Begin (bg.gameObject, 0.1f, prizeColor);

		driftTitle.text = Custom.GetLocalizeStr (text, string.Empty);

		AudioController.Instance.Prize (true);
	}
}
