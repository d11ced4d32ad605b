/*
 * Keeps a UISwitchButton in step with the game-services login. On enable it subscribes to
 * Delegates.OnServiceLoggedIn and takes its state from IsGsLoggedIn. A click or the end of a drag
 * logs out when logged in and starts a login otherwise.
 */
using UnityEngine;

public class GameServicesSwitch : UISwitchButton {
    private void OnEnable()
    {
        Delegates.OnServiceLoggedIn += OnServiceLoggedIn;
        active = GameManager.Instance.IsGsLoggedIn();
        SetState();
    }

    private void OnDisable()
    {
        Delegates.OnServiceLoggedIn -= OnServiceLoggedIn;
    }

    #region Overrides
    public override void OnClick() {
        if (GameManager.Instance.IsGsLoggedIn())
        {
            // The logout event is raised here, before LogoutService, so this switch and any other
            // listener react at once.
            Delegates.OnServiceLoggedIn(SocialMediaName.GameServices, false);
            GameManager.Instance.LogoutService(SocialMediaName.GameServices);
        }
        else {
            GameManager.Instance.Login(SocialMediaName.GameServices);
        }
    }

    public override void OnDragEnd()
    {
        if (GameManager.Instance.IsGsLoggedIn())
        {
            Delegates.OnServiceLoggedIn(SocialMediaName.GameServices, false);
            GameManager.Instance.LogoutService(SocialMediaName.GameServices);
        }
        else {
            GameManager.Instance.Login(SocialMediaName.GameServices);
        }
    }
    #endregion

    #region Events
    /// <summary>
    /// Only GameServices events count. active is set to the inverse of the reported state before
    /// the base click handler runs.
    /// </summary>
    void OnServiceLoggedIn(SocialMediaName media, bool isLoggedIn) {
        if (media != SocialMediaName.GameServices)
            return;

        active = !isLoggedIn;

        base.OnClick();

    }
    #endregion
}
