/*
 * Colour-effect toggle that starts from the saved option. On a tap or horizontal drag, it first
 * raises a "Please wait" loading notice when anyone listens, then sends the new state to the
 * camera colour delegate.
 */
using UnityEngine;

public class ColorFxSwitch : UISwitchButton
{
    private void OnEnable()
    {
        active = GameManager.Instance.options.colorFx;
        SetState();
    }

    public override void OnClick()
    {
        if(Delegates.OnSomethingLoading != null)
        {
            Delegates.OnSomethingLoading(true, "Please wait...", string.Empty, 1f, true, 1f);
        }

        base.OnClick();
        Delegates.OnCameraColorChanged(active);
    }

    public override void OnDragEnd()
    {
        if (Delegates.OnSomethingLoading != null)
        {
            Delegates.OnSomethingLoading(true, "Please wait...", string.Empty, 1f, true, 1f);
        }

        base.OnDragEnd();
        Delegates.OnCameraColorChanged(active);


    }
}
