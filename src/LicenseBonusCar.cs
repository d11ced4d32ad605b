/*
 * Gives the bonus car's display name as "brand model" and its vehicle id, both read from the
 * assigned VehicleObj; with none assigned, both return an empty string.
 */
using UnityEngine;

public class LicenseBonusCar : MonoBehaviour
{
	public VehicleObj vehicleObj;

	public string GetVehicleName ()
	{
		if (vehicleObj == null) {
			return string.Empty;
		}
		return string.Format ( "{0} {1}", vehicleObj.vehicle.brand, vehicleObj.vehicle.model);
	}

	public string GetVehicleId ()
	{
		if (vehicleObj == null) {
			return string.Empty;
		}
		return vehicleObj.vehicle.vehicleId;
	}
}
