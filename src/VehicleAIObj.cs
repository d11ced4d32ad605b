/*
 * Unity asset wrapping a VehicleAI and exposing its fields through properties, of which only level
 * can be written. InitializeSpecs passes the spec entry for the current level to technicSpec.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "VehicleAIObj", menuName = "VehicleAI Object", order = 1)]
public class VehicleAIObj : ScriptableObject
{
    public VehicleAI self;

    public bool isOvertake
    {
        get { return self.overtake; }
    }
    public string vehicleId
    {
        get { return self.vehicleId; }
    }
    public GameObject prefab
    {
        get { return self.prefab; }
    }
    public int level
    {
        get 
        {
            return self.level;
        }
        set
        {
            self.level = value;
        }
    }
    public VehicleLevelSpec technicSpec
    {
        get { return self.technicSpec; }
    }

    public void InitializeSpecs(List<VehicleLevelSpec> vehicleLevels)
    {
        // level is 1-based: level 3 reads vehicleLevels[2]. Level 0, or a level above the list
        // count, throws an out-of-range exception.
        self.technicSpec.Clone(vehicleLevels[self.level - 1]);
    }
}
