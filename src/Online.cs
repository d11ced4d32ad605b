/*
 * Mode subtype adding nothing; constructed with every property left unset.
 */
using UnityEngine;

[System.Serializable]
public class Online : Mode
{
    public Online()
    {
    }
}
