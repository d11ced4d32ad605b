/*
 * Maps game mode types to windows. When enabled, it shows the window for GameManager's current
 * mode and hides the others.
 */
using System;
using UnityEngine;
using TypeReferences;

[Serializable]
public class ModeWindow {
	[ClassExtends (typeof(Mode))]
	public ClassTypeReference mode;
	public GameObject window;
}

[Serializable]
public class AllModeWindows {
	public ModeWindow[] modeWindows;
}

public class ModeTypeWindow : MonoBehaviour {
	public AllModeWindows windows;

	GameObject win;

	void OnEnable () {
		win = null;
		for (int i = 0; i < windows.modeWindows.Length; i++) {
			if (GameManager.Instance.currentGameMode == windows.modeWindows[i].mode.Type) {
				windows.modeWindows[i].window.SetActive (true);
				win = windows.modeWindows[i].window;
			} else if (win != windows.modeWindows[i].window) {
				windows.modeWindows[i].window.SetActive (false);
			}
		}
	}
}
