/*
 * Logs out of the chosen service and raises OnLoggedIn(false) half a second later. CancelInvoke
 * keeps rapid clicks down to one pending notice.
 */
using UnityEngine;

public class LogoutButton : MonoBehaviour
{

    [SerializeField]
    SocialMediaName media;

    void OnClick()
    {
        CancelInvoke("NotifyLoggedOut");
        GameManager.Instance.LogoutService(media);
        Invoke("NotifyLoggedOut", 0.5f);
        
    }

    void NotifyLoggedOut()
    {
        if (Delegates.OnLoggedIn != null)
            Delegates.OnLoggedIn(false);
    }

}
