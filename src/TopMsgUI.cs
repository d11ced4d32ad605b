using UnityEngine;
using System.Collections;

/// <summary>
/// Singleton of the menu and level scenes: a bar at the top of the screen that shows a title and a
/// message, and hides itself after hideTime seconds of real time, so it also hides while the game
/// is paused. A new message replaces the one shown and starts the wait again.
/// </summary>
public class TopMsgUI : MonoBehaviour
{
	public static TopMsgUI Instance = null;

	[SerializeField]
	private GameObject panel;

	[SerializeField]
	private UILabel titleLabel;

	[SerializeField]
	private UILabel msgLabel;

	[SerializeField]
	private Color errorColor = Color.red;

	[SerializeField]
	private Color infoColor = Color.white;

	[SerializeField]
	private float hideTime = 3f;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	/// <summary>
	/// The replacement is put in for %rep_me0% in msg. The last flag belongs to the callers' form;
	/// nothing here depends on it.
	/// </summary>
	public void Message(TopMsgType type, string title, string msg, string replacement = null, bool flag = false)
	{
		StopAllCoroutines();

		titleLabel.text = title;
		titleLabel.color = type == TopMsgType.Error ? errorColor : infoColor;
		msgLabel.text = Custom.GetLocalizeStr(msg, replacement);
		panel.SetActive(true);

		StartCoroutine(HideLater());
	}

	IEnumerator HideLater()
	{
		yield return Yielders.WaitForRealSeconds(hideTime);
		panel.SetActive(false);
	}

	public void Hide()
	{
		StopAllCoroutines();
		panel.SetActive(false);
	}
}
