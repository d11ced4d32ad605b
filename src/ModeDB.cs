/*
 * Holds mode assets and exposes the active ones. Init rebuilds modes, in list order, from the
 * ModeCore of each asset whose active flag is set, and ModeCount reports that filtered count.
 * FindCareerModeCore scans all assets, active or not, and returns the first whose mode type is
 * Career, or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Modes", menuName = "Modes Database", order = 3)]
public class ModeDB : ScriptableObject
{
    [Serializable]
    public class AllModes
    {
        public List<ModeObj> modes = new List<ModeObj>();
    }

    public AllModes allModes = new AllModes();
    public List<ModeCore> modes = new List<ModeCore>();
    
    public void Init()
    {
        modes = new List<ModeCore>();
        for (int x = 0; x < allModes.modes.Count; x++)
        {
            ModeObj _modeObj = allModes.modes[x];
            if (_modeObj.modeCore.active)
            {
                modes.Add(_modeObj.modeCore);
            }
        }
    }

    public ModeCore FindCareerModeCore()
    {
        for (int x = 0; x < allModes.modes.Count; x++)
        {
            ModeObj _modeObj = allModes.modes[x];
            // The comparison is an exact Type match, so a subclass of Career does not match.
            if (_modeObj.modeCore.modeType.Type == typeof(Career))
            {
                return _modeObj.modeCore;
            }
        }
        return null;
    }

    public int ModeCount
    {
        get { return modes.Count; }
    }

    private void RemoveNullObjects()
    {
    }

    private void SaveAsset()
    {
    }
}
