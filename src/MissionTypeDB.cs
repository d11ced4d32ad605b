/*
 * Keeps mission type assets in a serialized list and builds two run-time structures from it: a
 * non-serialized array and a lookup by MissionType. Init first strips null entries from the list.
 * It then copies the remaining entries into missionTypes in order and indexes each by its type,
 * keeping the first entry when a type repeats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "MissionTypes", menuName = "Mission Types Database", order = 3)]
public class MissionTypeDB : ScriptableObject
{
    [Serializable]
    public class AllMissionTypes
    {
        public List<MissionTypeObj> missionTypes = new List<MissionTypeObj>();
    }

    public AllMissionTypes allMissionTypes = new AllMissionTypes();

    [NonSerialized]
    public MissionTypeObj[] missionTypes = new MissionTypeObj[0];

    [NonSerialized]
    public Dictionary<MissionType, MissionTypeObj> missionTypesByName = new Dictionary<MissionType, MissionTypeObj>();

    public void Init()
    {
        RemoveNullObjects();
        missionTypes = new MissionTypeObj[allMissionTypes.missionTypes.Count];

        int x = 0;
        foreach (MissionTypeObj missionTypeObj in allMissionTypes.missionTypes)
        {
            missionTypes[x] = missionTypeObj;
            x++;

            // missionTypesByName is not recreated, so repeated Init calls keep entries from
            // earlier calls.
            if (!missionTypesByName.ContainsKey(missionTypeObj.type))
            {
                missionTypesByName.Add(missionTypeObj.type, missionTypeObj);
            }
        }
    }
    
    public int MissionTypeCount
    {
        get { return missionTypes.Length; }
    }
    
    private void RemoveNullObjects()
    {
        List<MissionTypeObj> _missionTypes = allMissionTypes.missionTypes;

        int x = 0;
        // The loop runs over a copy so that removals from the live list don't break enumeration. x
        // tracks the position in the shrinking live list and advances only past kept entries.
        // Example: for [A, null, B], A sets x to 1, the null is removed at index 1 with x staying
        // at 1, and B sets x to 2. Unity's overloaded == also treats missing asset references as
        // null.
        foreach (MissionTypeObj _missionTypeObj in new List<MissionTypeObj>(allMissionTypes.missionTypes))
        {
            if (_missionTypeObj == null)
            {
                _missionTypes.RemoveAt(x);
                continue;
            }
            x++;
        }
        allMissionTypes.missionTypes = new List<MissionTypeObj>(_missionTypes);

        SaveAsset();
    }

    private void SaveAsset()
    {
    }
}
