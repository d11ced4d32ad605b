/*
 * Mode holding only replay data; level values and core unset.
 */
using UnityEngine;

[System.Serializable]
public class Replay : Mode
{
    public Replay(ReplayData _replayData) : base(_replayData)
    {
    }
}
