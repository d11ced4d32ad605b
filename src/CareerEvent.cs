/*
 * Serializable data for one career event, with a title lookup by the current language.
 */
using UnityEngine;

[System.Serializable]
public class CareerEvent
{
    public string id;
    public string seasonId;
    public LevelValues levelValues = new LevelValues();
    public UIAtlas menuAtlas;
    public string menuSpriteName;
    public int vehicleLevel;
    public bool completed;
    public string[] localizeTitles = new string[0];

    public string GetLocalization()
    {
        // localizeTitles needs one entry per known language, in the same order.
        int ind = System.Array.IndexOf(Localization.knownLanguages, Localization.language);
        return localizeTitles[ind];
    }
}
