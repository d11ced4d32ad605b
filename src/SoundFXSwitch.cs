/*
 * Sound-effects toggle that starts from the saved option and reports its new state to the game
 * manager after a tap or drag.
 */
using UnityEngine;

public class SoundFXSwitch : UISwitchButton
{
    private void OnEnable()
    {
        active = GameManager.Instance.options.soundFx;
        SetState();
    }

    public override void OnClick()
    {
        base.OnClick();
        GameManager.Instance.OnSoundFxStateChanged(active);
    }

    public override void OnDragEnd()
    {
        base.OnDragEnd();
        GameManager.Instance.OnSoundFxStateChanged(active);
    }
}
