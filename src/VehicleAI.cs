/*
 * Serializable entry pairing an AI car id and prefab with its level and tuning spec.
 */
using UnityEngine;

[System.Serializable]
public class VehicleAI
{
	public string vehicleId;

	public GameObject prefab;

	public bool overtake;

	public int level;

	public VehicleLevelSpec technicSpec;
}
