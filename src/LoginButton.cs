/*
 * Button that starts a login for the configured social service. It greys out while any login is in
 * progress and hides itself once the game-services account is already signed in.
 */
using UnityEngine;

public class LoginButton : MonoBehaviour
{
    [SerializeField]
    SocialMediaName service;

    UIButton m_button = null;

    UIButton button
    {
        get
        {
            if (m_button == null)
            {
                m_button = GetComponent<UIButton>();
            }

            return m_button;
        }
    }

    void OnEnable()
    {
        // Saves the local options before hiding, on every enable while game services are logged
        // in.
        if(service == SocialMediaName.GameServices && GameManager.Instance.IsGsLoggedIn())
        {
            GameManager.Instance.SaveLocalOptions();
            gameObject.SetActive(false);
        }
    }
     
    void OnClick()
    {
        if (!gameObject.activeSelf || !enabled) return;
         
        Login();
        
    }

    void Login()
    {
        GameManager.Instance.Login(service, null, null);
    }

    void LateUpdate()
    {
        if (button)
            button.isEnabled = !GameManager.Instance.loginInProgress;
    }
}
