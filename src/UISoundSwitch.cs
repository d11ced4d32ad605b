/*
 * UI-sound toggle loaded from options. Each change, drags included through OnClick, is reported.
 */
using UnityEngine;

public class UISoundSwitch : UISwitchButton
{
    private void OnEnable()
    {
        active = GameManager.Instance.options.uiSound;
    }

    public override void OnClick()
    {
        base.OnClick();
        GameManager.Instance.OnUISoundChanged(active);
    }
}
