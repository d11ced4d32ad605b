using UnityEngine;
using System.Collections;

public class FlipLabelText : MonoBehaviour 
{
	[SerializeField] UILabel label;
	[SerializeField] string[] texts = new string[2];	//~Translated
	Vector3 toScale = new Vector3(0.1f, 1f, 1f);

	void OnEnable()
	{
		transform.localScale = Vector3.one;
		// Stops a flip still running from before the component was disabled.
		StopAllCoroutines ();

		// Requires a first text; with one text only it is shown and no flip happens.
		if (texts.Length > 0 && !string.IsNullOrEmpty(texts[0])) {
			label.text = Custom.GetLocalizeStr (texts[0], string.Empty);
			StartCoroutine (Flip ());
		}
	}

	IEnumerator Flip()
	{
		for (int i = 1; i < texts.Length; i++) 
		{
			// Each text is shown for 2 seconds before the next flip.
			yield return Yielders.Get (2f);
			// Squashes the width to 0.1 over 0.2s, swaps the text while it is thin, then widens it
			// back.
			TweenScale.Begin (gameObject, 0.2f, toScale);
			yield return Yielders.Get (0.2f);

			label.text = Custom.GetLocalizeStr (texts [i], string.Empty);
			TweenScale.Begin (gameObject, 0.2f, Vector3.one);
		}

		//let the audio hang on last one
		AudioController.Instance.Flip (true);
	}

	void OnDisable()
	{
		transform.localScale = Vector3.one;
	}
}
