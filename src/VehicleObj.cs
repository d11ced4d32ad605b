/*
 * Wraps one vehicle's settings. InitializeSpecs copies class level specs into the vehicle's
 * upgrade slots and default spec, then resets the current spec to the default.
 */
using UnityEngine;
using System.Collections.Generic;

public class VehicleObj : ScriptableObject
{
	[HideInInspector]
	[SerializeField]
	private UIAtlas mAtlas;
	[HideInInspector]
	[SerializeField]
	private string mSpriteName;

	[SerializeField]
	public VehicleSettings vehicleSettinngs = new VehicleSettings ();

	public Vehicle vehicle {
		get {
			return vehicleSettinngs.vehicle;
		}
	}

	public CameraSettings cameraSettings{
		get {
			return vehicleSettinngs.vehicle.cameraSettings;
		}
	}

	UnityEngine.WheelCollider[] wheels;

	public void InitializeSpecs( List<VehicleLevelSpec> vehicleLevels )
	{
		if ( this.vehicle.upgrades.Length > 0  ) {
			int upgradeInd = 0;
			// Upgrade slot k takes level entry vehicle.level + k: e.g. level 2 with max 5 fills
			// slots 0 to 2 from entries 2, 3 and 4.
			for (int i = vehicle.level; i < this.vehicle.maxUpgradeLevel; i++) {
				try {
					this.vehicle.upgrades [upgradeInd++].technicSpec.Clone(vehicleLevels[i]);
				}catch {
					Debug.Log ( vehicle.vehicleId + " hata" );
				}
			}
		}

		try {
			// The default takes entry level - 1, one below the first upgrade's entry. A failure is
			// logged and the old default is kept.
			this.vehicle.defaultSpecs.technicSpec.Clone ( vehicleLevels[vehicle.level - 1] );
		} catch {
			Debug.Log ( vehicle.vehicleId + " " + vehicle.level );
		}
		this.vehicle.currentSpec.Clone (this.vehicle.defaultSpecs);
	}
}
