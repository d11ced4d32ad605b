/*
 * Holds user and AI vehicle assets and per-class technical level specs, and builds lookup tables
 * from them. Prepare runs once and drops null entries first. Init rebuilds on every call and also
 * filters AI cars. Both give each user vehicle its class's level specs and index it in vehicleList
 * and vehiclesById. UpdateSpecs later copies a chosen upgrade into a vehicle's current spec, found
 * by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VehicleDB : ScriptableObject
{
	[System.Serializable]
	public class VehicleList
	{
		public VehicleObj[] userVehicles;
		public VehicleAIObj[] aiVehicles;
	}

	public VehicleList vehicles = new VehicleList();

	[HideInInspector]
	public VehicleAIObj[] aiVehicles;

	[HideInInspector]
	public List<Vehicle> vehicleList = new List<Vehicle>();

	public Dictionary<string, Vehicle> vehiclesById = new Dictionary<string, Vehicle> ();

	public VehicleObj[] userVehicles { get { return this.vehicles.userVehicles; } }
	VehicleAIObj[] m_aiVehicles { get { return this.vehicles.aiVehicles; } }

	public List<VehicleTechnicSpecList> vehicleTechnicSpecs = new List<VehicleTechnicSpecList>();

	[HideInInspector]
	public List<VehicleLevelSpec> aiVehicleLevelSpecs = new List<VehicleLevelSpec>();

	/// <summary>
	/// The id must already be in vehiclesById (built by Prepare or Init), or the indexer throws. A
	/// negative index is ignored, but one past the end of upgrades throws.
	/// </summary>
	public void UpdateSpecs(string _vehicleId, int _lastUpgradeInd)
	{
		if (_lastUpgradeInd < 0 ) {
			return;
		}

		if (this.vehiclesById[_vehicleId].upgrades.Length > 0 && this.vehiclesById[_vehicleId].upgrades [_lastUpgradeInd] != null) {
			this.vehiclesById[_vehicleId].currentSpec.Clone (this.vehiclesById[_vehicleId].upgrades [_lastUpgradeInd]);
		}
	}

	bool prepared = false;
	public void Prepare()
	{
		// Only the first call does any work, so later changes to the lists are not picked up by
		// Prepare.
		if ( prepared ) {
			return;
		}

		prepared = true;
		this.RemoveNullObjects ();

		vehiclesById = new Dictionary<string, Vehicle> ();
		vehicleList = new List<Vehicle>();

		for (int i=0; i < this.userVehicles.Length; i++) {
			VehicleObj item= this.userVehicles [i];
			// FindTechnicSpecs returns null for an unknown class. InitializeSpecs then catches the
			// failed lookups, logs them and still resets the current spec.
			item.InitializeSpecs (this.FindTechnicSpecs (item.vehicle.vehicleClass));
			this.vehicleList.Add (item.vehicle);

			// Dictionary.Add throws on a duplicate vehicleId, so ids must be unique.
			vehiclesById.Add (item.vehicle.vehicleId, item.vehicle);
		}
	}

	/// <summary>
	/// Rebuilds the maps without removing null entries, then fills aiVehicles anew with every
	/// non-overtake AI car.
	/// </summary>
	public void Init()
	{
		vehiclesById = new Dictionary<string, Vehicle> ();
		vehicleList = new List<Vehicle>();

		for (int i=0; i < this.userVehicles.Length; i++) {
			VehicleObj item= this.userVehicles [i];
			item.InitializeSpecs (this.FindTechnicSpecs (item.vehicle.vehicleClass));
			this.vehicleList.Add (item.vehicle);

			vehiclesById.Add (item.vehicle.vehicleId, item.vehicle);
		}

		// The array is rebuilt from empty with one copy per match, which keeps the order of
		// m_aiVehicles.
		this.aiVehicles = new VehicleAIObj[0];
		for (int i = 0; i < this.m_aiVehicles.Length; i++) {
			if ( !this.m_aiVehicles[i].isOvertake ) {
				List<VehicleAIObj> temp = new List<VehicleAIObj> (this.aiVehicles);
				temp.Add (this.m_aiVehicles [i]);
				this.aiVehicles = temp.ToArray ();
			}
		}
	}

	/// <summary>
	/// This is a linear search: it returns the levels of the first entry with this class, or null
	/// if none matches.
	/// </summary>
	public List<VehicleLevelSpec> FindTechnicSpecs( VehicleClass m_vehicleClass )
	{
		for (int i = 0; i < this.vehicleTechnicSpecs.Count; i++) {
			if ( this.vehicleTechnicSpecs[i].vehicleClass == m_vehicleClass ) {
				return this.vehicleTechnicSpecs [i].levels;
			}
		}

		return null;
	}

	void RemoveNullObjects()
	{
		List<VehicleObj> userVehiclesTemp = new List<VehicleObj> (this.vehicles.userVehicles);
		for (int i=0;i<this.vehicles.userVehicles.Length;i++) {
			VehicleObj item = this.vehicles.userVehicles [i];
			// The bool conversion of UnityEngine.Object also treats destroyed or missing assets as
			// null.
			if (!item) {
				// Removal works on the copy while the loop reads the original array, so indices do
				// not shift.
				userVehiclesTemp.Remove (item);
			}
		}
		this.vehicles.userVehicles = userVehiclesTemp.ToArray ();

		List<VehicleAIObj> aiVehiclesTemp = new List<VehicleAIObj> (this.vehicles.aiVehicles);
		for (int i=0;i<this.vehicles.aiVehicles.Length;i++) {
			VehicleAIObj item = this.vehicles.aiVehicles [i];
			// An AI entry is dropped if it, its self, or that self's prefab is missing.
			if (item == null || item.self == null || item.self.prefab == null) {
				aiVehiclesTemp.Remove (item);
			}
		}
		this.vehicles.aiVehicles = aiVehiclesTemp.ToArray ();
	}
}
