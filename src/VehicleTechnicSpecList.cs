using System.Collections.Generic;

/// <summary>
/// The level specs of one vehicle class, as VehicleDB keeps them per class.
/// </summary>
[System.Serializable]
public partial class VehicleTechnicSpecList {
	public VehicleClass vehicleClass;
	public List<VehicleLevelSpec> levels = new List<VehicleLevelSpec>();
}
