/*
 * Depth-of-field toggle that starts from the saved option and sends its new state to the camera
 * delegate after a tap or drag.
 */
using UnityEngine;

public class DOFSwitch : UISwitchButton
{


    private void OnEnable()
    {
        active = GameManager.Instance.options.dof;
        SetState();
    }

    public override void OnClick()
    {
        base.OnClick();
        Delegates.OnCameraDOFChanged(active);
    }

    public override void OnDragEnd()
    {
        base.OnDragEnd();
        Delegates.OnCameraDOFChanged(active);


    }
}
