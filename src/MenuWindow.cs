/*
 * Plain data with no behavior, filled in per screen.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets Unity save these fields and edit them in the Inspector.
/// </summary>
[System.Serializable]
public class MenuWindow
{
    public MenuTree     menuTree;
    public GameObject   header;
    public GameObject   self;

    public GameObject[] objsToActive;
    public GameObject[] objsToDeactive;

    public bool isPopup;
    public bool popupClose;

    public string titleLocalizeKey;
}
