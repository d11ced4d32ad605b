/*
 * On click, shows a reset-profile warning popup with Reset and Cancel buttons, passing
 * GameManager.ResetProfile as its callback.
 */
using UnityEngine;

public class ResetProfile : MonoBehaviour
{
    void OnClick()
    {
        PopUpMsg.Instance.Message("RESET PROFILE",
        "You will lose all your local data.\nThis operation cannot be undone.\n\nWould you like to proceed?",
        string.Empty,
         GameManager.Instance.ResetProfile,
         null,
         true, "Reset", "Cancel", false);
    }
}
