/*
 * Applies one text, localized or literal, to every UILabel on this object and its children, and
 * pushes shared duration, delay and manual values to every VOTweener found the same way.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TweenSetter : MonoBehaviour 
{
	public string defaultText = string.Empty;
	public bool localize;

	bool m_Cached;

	UILabel[] labels;
	VOTweener[] tweens;

	void Cache()
	{
		if (m_Cached) { 
			return;
		}
		m_Cached = true;

		// Collected once on first use; components added later are not picked up.
		labels = GetComponentsInChildren<UILabel> ();
		tweens = GetComponentsInChildren<VOTweener> ();
	}

	void OnEnable()
	{
		Cache ();

		// An empty defaultText leaves the labels untouched.
		if (!string.IsNullOrEmpty (defaultText)) {
			if (localize) {
				SetLocalize (defaultText);
			} else {
				SetText (defaultText);
			}
		}
	}

	#region for programmers

	public void SetText(string text, int fontSize = 0)
	{
		Cache ();
		for (int i = 0; i < labels.Length; i++) 
		{
			UILabel label = labels [i];
			label.text = text;
			// Zero or less keeps each label's size.
			if (fontSize > 0) {
				label.fontSize = fontSize;
			}
		}
	}

	public void SetLocalize(string localizeKey, string[] replacements = null)
	{
		Cache ();
		for (int i = 0; i < labels.Length; i++) 
		{
			UILabel label = labels [i];
			label.text = Custom.GetLocalizeStr (localizeKey, replacements);
		}
	}

	public void SetAllProperties(float duration, float delay, bool manual)
	{
		Cache ();
		for (int i = 0; i < tweens.Length; i++) 
		{
			VOTweener tween = tweens [i];
			tween.SetCommonValues (duration, delay, manual);
		}
	}

	#endregion
}
