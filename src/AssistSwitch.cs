/*
 * Toggle that starts from the saved assist option and passes its new state to the game manager
 * after each tap or horizontal drag.
 */
using UnityEngine;

public class AssistSwitch : UISwitchButton
{
    private void OnEnable()
    {
        active = GameManager.Instance.options.assist;
        SetState();
    }

    public override void OnClick()
    {
        base.OnClick();
        GameManager.Instance.ChangeAssistState(active);
    }

    public override void OnDragEnd()
    {
        base.OnDragEnd();
        GameManager.Instance.ChangeAssistState(active);
    }
}
