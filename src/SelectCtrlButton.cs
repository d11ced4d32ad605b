/*
 * One of several sibling buttons, each bound to a control scheme. The chosen scheme's button is
 * disabled to mark it, and disabling shows the matching sensitivity panel: gyro for TiltAuto,
 * steering for any other scheme.
 */
using UnityEngine;
using System.Collections;

public class SelectCtrlButton : MonoBehaviour {

	private UIButton m_button;
	private UIButton button
	{
		get
		{
			if (m_button == null)
			{
				m_button = GetComponent<UIButton>();
			}
			return m_button;
		}
	}
	/// <summary>
	/// Siblings under the same parent, this button included, found once and cached.
	/// </summary>
	private SelectCtrlButton[] m_buttons;
	private SelectCtrlButton[] buttons{
		get{
			if (m_buttons == null)
			{
				m_buttons = transform.parent.GetComponentsInChildren<SelectCtrlButton>();
			}
			return m_buttons;
		}
	}

	[SerializeField]
	private Control control;

	private Color normalColor;

    [SerializeField] private GameObject gyroSens;
    [SerializeField] private GameObject steeringSens;

    void OnEnable(){		
		StartCoroutine (Set ());
	}

	IEnumerator Set(){
		// Waits 0.4 s through Yielders.WaitForRealSeconds before reading the saved scheme.
		yield return StartCoroutine (Yielders.WaitForRealSeconds (0.4f));
		if (GameManager.Instance.options.ctrl.Equals (control)) {
			Enable (false);
		}
		else{
			Enable (true);
		}
	}

	void OnClick(){
		// Every sibling is re-enabled first, then this one is disabled, so only the new choice
		// stays marked.
		for (int i = 0; i < buttons.Length; i++) {
			buttons [i].Enable (true);
		}
		Enable (false);
		GameManager.Instance.ChangeControl (control);
		// Also applied to a running level when one exists.
		if (LevelManager.Instance != null) {
			LevelManager.Instance.SetCtrl ();
		}
	}

	void Enable(bool _enable){
		button.isEnabled = _enable;

        // Enabling leaves the panels alone; only the selected button switches them.
        if (!_enable)
        {
            if (control == Control.SemiAuto)
            {
                gyroSens.SetActive(false);
                steeringSens.SetActive(true);
            }
            else if (control == Control.Analog)
            {
                gyroSens.SetActive(false);
                steeringSens.SetActive(true);
            }
            else if (control == Control.TiltAuto)
            {
                steeringSens.SetActive(false);
                gyroSens.SetActive(true);
            }
            else
            {
                steeringSens.SetActive(true);
                gyroSens.SetActive(false);
            }
        }
    }
}
