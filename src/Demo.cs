/*
 * Mode built only from given LevelValues, leaving modeCore unset.
 */
using UnityEngine;

[System.Serializable]
public class Demo : Mode
{
    public Demo(LevelValues lv) : base(lv)
    {
    }
}
