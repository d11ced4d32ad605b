/*
 * Base class holding the inspector-assigned menu trees and panels that the menu manager opens. It
 * also has helpers for an optional title header whose label InitUI caches.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class MenuUIManager : MonoBehaviour
{ 
    public Cubemap cubemap;

    [SerializeField]
	protected AssistWindow assistWindow;

    [SerializeField]
    protected MenuTree mainMenu;

    [SerializeField]
    protected GameObject mainMenuPanel;

    [SerializeField]
    protected MenuTree garagePanel;

    [SerializeField]
    protected ModeNode seasonsButton;

    [SerializeField]
    protected LicenseMapButton licensesButton;

    [SerializeField]
	protected MenuTree dailyRewardWindow;

    [SerializeField]
    protected MenuTree storePanel;

    [SerializeField]
    protected MenuTree eventsPanel;

    [SerializeField]
    protected MenuTree seasonsPanel;





    protected GameObject menuTitleObj;
    protected UILabel menuTitleLocalize;

    [HideInInspector]
    public Transform baseBgTransform;





    protected void InitUI()
    {
        if (menuTitleObj)
        {
            // Must run before SetMenuTitle, which otherwise finds no label and sets nothing.
            menuTitleLocalize = menuTitleObj.GetComponentInChildren<UILabel>();
        }
    }

    protected void ShowPopupHeader(bool show)
    {
        if (menuTitleObj != null)
        {
            menuTitleObj.SetActive(show);
        }
    }

    protected void SetMenuTitle(string localize_key)
    {
        // An empty key hides the header only when the header object exists. Without it, the code
        // falls through and a cached label gets the empty key.
        if (string.IsNullOrEmpty(localize_key))
        {
            if (menuTitleObj != null)
            {
                menuTitleObj.SetActive(false);
                return;
            }   
        }

        if (menuTitleLocalize != null)
        {
            // The key is written to the label as given.
            menuTitleLocalize.text = localize_key;
        }
    }
}
