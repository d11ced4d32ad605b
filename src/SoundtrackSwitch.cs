/*
 * Music toggle that starts from the saved option and reports each new state to the game manager
 * after a tap or horizontal drag.
 */
using UnityEngine;

public class SoundtrackSwitch : UISwitchButton
{
    private void OnEnable()
    {
        active = GameManager.Instance.options.music;
        SetState();
    }

    public override void OnClick()
    {
        base.OnClick();
        GameManager.Instance.OnSoundtrackStateChanged(active);
    }

    public override void OnDragEnd()
    {
        base.OnDragEnd();
        GameManager.Instance.OnSoundtrackStateChanged(active);
    }
}
