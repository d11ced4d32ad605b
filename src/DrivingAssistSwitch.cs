/*
 * Driving-assist toggle that reads its start state from the game manager's live flag, not the
 * saved options, and reports each change back.
 */
using UnityEngine;

public class DrivingAssistSwitch : UISwitchButton
{
    private void OnEnable()
    {
        active = GameManager.Instance.drivingAssistActive;
        SetState();
    } 

    public override void OnClick()
    {
        base.OnClick();
        GameManager.Instance.ChangeDrivingAssistState(active);
    }

    public override void OnDragEnd()
    {
        base.OnDragEnd();
        GameManager.Instance.ChangeDrivingAssistState(active);
    }
}
