/*
 * Mode subtype adding nothing; every property starts unset.
 */
using UnityEngine;

[System.Serializable]
public class Special : Mode
{
    public Special()
    {
    }
}
