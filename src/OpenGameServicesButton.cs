/*
 * Runs the base MenuButton click only when game services are logged in. Otherwise it starts a
 * login, waits while GameManager.loginInProgress is true, and then either clicks through or shows
 * a connection warning, depending on the result.
 */
using UnityEngine;
using System.Collections;

public class OpenGameServicesButton : MenuButton {

    public override void OnClick() {
        if (GameManager.Instance.IsGsLoggedIn())
            base.OnClick();
        else {
            StartCoroutine(WaitLogin());
        }
    }

    IEnumerator WaitLogin() {
        GameManager.Instance.Login(SocialMediaName.GameServices);

        yield return new WaitWhile(() => { return GameManager.Instance.loginInProgress; });

        if (GameManager.Instance.IsGsLoggedIn()) {
            base.OnClick();
        } else {
            TopMsgUI.Instance.Message(TopMsgType.Error, "WARNING", "Please check your internet connection.", null);
        }
    }
}
