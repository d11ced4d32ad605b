/*
 * Switches between the user and guest info windows according to the server login state. It does
 * this on each enable and on every OnLoggedIn event while enabled, then asks the child grid to
 * reposition.
 */
using UnityEngine;

public class UserProfileMainUI : MonoBehaviour
{
    [SerializeField]
    GameObject userInfoWindow;

    [SerializeField]
    GameObject guestInfoWindow;

    [SerializeField]
    GameObject friendsWindow;

    UIGrid grid;

    void OnEnable()
    {
        grid = GetComponentInChildren<UIGrid>() ;
        Delegates.OnLoggedIn += OnLoggedIn;
        Decide();
    }

    void OnDisable()
    {
        // Pairs with the += in OnEnable, so repeated enable cycles keep a single subscription.
        Delegates.OnLoggedIn -= OnLoggedIn;
    }
    void OnLoggedIn(bool isLoggedIn)
    {
        Decide();
    }

    public void Decide()
    {
        userInfoWindow.SetActive(false);
        guestInfoWindow.SetActive(false);

        userInfoWindow.SetActive(GameManager.Instance.IsServerLoggedIn());
        guestInfoWindow.SetActive(!GameManager.Instance.IsServerLoggedIn());

        grid.repositionNow = true;
        
    }


    public void RefreshFriends()
    {
        friendsWindow.SetActive(false);
        // Toggling off and then on re-runs OnEnable under friendsWindow, so its content reloads.
        friendsWindow.SetActive(true);
    }
}
