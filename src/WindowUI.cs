using UnityEngine;

/// <summary>
/// A menu window's component: holds the window that MenuManager opens, closes and keeps in its
/// history.
/// </summary>
public class WindowUI : MonoBehaviour {
	public MenuWindow window = new MenuWindow();
}
