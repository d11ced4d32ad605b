/*
 * Menu button carrying a mode string; clicks only run the base behaviour.
 */
using UnityEngine;

public class SelectGameModeButton : MenuButton
{

    public string mode;

    public override void OnClick()
    {
        base.OnClick();
    }

}
