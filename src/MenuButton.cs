using UnityEngine;
using System.Collections;

/// <summary>
/// A button that opens its menu window through MenuManager. The window opens at the end of the
/// frame of the click, so a subclass can still set what the window reads (SeasonNode sets the
/// selected season) after base.OnClick returns.
/// </summary>
public class MenuButton : MonoBehaviour {
	public MenuWindow window = new MenuWindow();
	public WindowUI windowUI;

	public virtual void Awake () {
	}

	public virtual void OnEnable () {
	}

	public virtual void OnClick () {
		StartCoroutine(OpenWindow());
	}

	IEnumerator OpenWindow () {
		yield return Yielders.EndOfFrame;
		MenuManager.Instance.OnMenuButtonClicked(window, GetComponent<MenuNode>());
	}
}
