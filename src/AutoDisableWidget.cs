/*
 * Shows a UIWidget for one second after each enable, then switches it off; disabling the component
 * switches the widget back on.
 */
using UnityEngine;

public class AutoDisableWidget : MonoBehaviour 
{
	[SerializeField] UIWidget widget;

	//cache at function invocation
	private const string disable = "Disable";

	//wake up
	void OnEnable()
	{
		// Re-enabling restarts the one-second window.
		CancelInvoke (disable);

		if (widget == null) {
			widget = GetComponent<UIWidget> ();
		}

		if (widget == null) {
			enabled = false;
			return;
		}

		widget.enabled = true;
		Invoke (disable, 1f);
	}

	void Disable()
	{
		widget.enabled = false;
	}

	void OnDisable()
	{
		if (widget != null) {
			widget.enabled = true;
		}
	}
}
