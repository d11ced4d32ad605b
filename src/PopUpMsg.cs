using UnityEngine;
using System;

/// <summary>
/// Singleton pop-up of the menu: a title, a message and up to two buttons. Each button closes the
/// pop-up and then runs its action, so an action may open the next pop-up. A message without
/// buttons shows only the close button.
/// </summary>
public class PopUpMsg : MonoBehaviour
{
	public static PopUpMsg Instance = null;

	[SerializeField]
	private GameObject panel;

	[SerializeField]
	private UILabel titleLabel;

	[SerializeField]
	private UILabel msgLabel;

	[SerializeField]
	private GameObject positiveButton;

	[SerializeField]
	private UILabel positiveLabel;

	[SerializeField]
	private GameObject negativeButton;

	[SerializeField]
	private UILabel negativeLabel;

	[SerializeField]
	private GameObject closeButton;

	private const string defaultPositiveTitle = "YES";
	private const string defaultNegativeTitle = "NO";

	private Action positiveAction;
	private Action negativeAction;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	/// <summary>
	/// An empty button title keeps the default one; a null negativeTitle leaves out the negative
	/// button. The two flags belong to the callers' form; nothing here depends on them.
	/// </summary>
	public void Message(string title, string msg, string replacement, Action positiveAction, Action negativeAction, bool flag, string positiveTitle, string negativeTitle, bool flag2)
	{
		Show(title, msg, replacement);

		this.positiveAction = positiveAction;
		this.negativeAction = negativeAction;

		positiveLabel.text = string.IsNullOrEmpty(positiveTitle) ? defaultPositiveTitle : positiveTitle;
		negativeLabel.text = string.IsNullOrEmpty(negativeTitle) ? defaultNegativeTitle : negativeTitle;

		positiveButton.SetActive(true);
		negativeButton.SetActive(negativeTitle != null);
		closeButton.SetActive(false);
	}

	/// <summary>
	/// The flag belongs to the callers' form; nothing here depends on it.
	/// </summary>
	public void MessageNoButton(string title, string msg, string replacement, bool flag)
	{
		Show(title, msg, replacement);

		positiveAction = null;
		negativeAction = null;

		positiveButton.SetActive(false);
		negativeButton.SetActive(false);
		closeButton.SetActive(true);
	}

	private void Show(string title, string msg, string replacement)
	{
		titleLabel.text = title;
		msgLabel.text = Custom.GetLocalizeStr(msg, replacement);
		panel.SetActive(true);
	}

	public void PositiveButtonClicked()
	{
		Action action = positiveAction;
		Close();
		if (action != null)
			action();
	}

	public void NegativeButtonClicked()
	{
		Action action = negativeAction;
		Close();
		if (action != null)
			action();
	}

	public void Close()
	{
		positiveAction = null;
		negativeAction = null;
		panel.SetActive(false);
	}
}
