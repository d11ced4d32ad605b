/*
 * Stores one owned vehicle's paint, sticker, color and upgrade state. VehicleInventory lists the
 * owned vehicles together with the selected vehicle id.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// User vehicle.
/// </summary>
[System.Serializable]
public class UserVehicle {
	public string 						vehicleId;
	public List<string> 				stickers = new List<string>();
	public List<string> 				colors = new List<string>();
	public VehiclePaintStyle 			currentPaintStyle;
	public string 						currentStyleId;
	public bool 						licensed;
	/// <summary>
	/// Starts at -1, with level at 1. The parameterless constructor sets both again.
	/// </summary>
	public int 							lastUpgradeInd = -1;
	public int 							currentLevel = 1;

	public UserVehicle() {
		this.lastUpgradeInd 			= -1;
		this.currentLevel 				= 1;
		this.currentPaintStyle			= VehiclePaintStyle.Color;
	}

	/// <summary>
	/// Copies the sticker and color lists, so later changes to the caller's lists don't reach this
	/// vehicle. It throws if either list is null. licensed always starts false here.
	/// </summary>
	public UserVehicle(string _vehicleId, int _lastUpgradeInd, int _currentLevel, List<string> _stickers, List<string> _colors, VehiclePaintStyle _currentPaintStyle,string _currentStyleId) {
		this.vehicleId 			= _vehicleId;
		this.lastUpgradeInd		= _lastUpgradeInd;
		this.currentLevel 		= _currentLevel;
		this.stickers 			= new List<string>(_stickers);
		this.colors 			= new List<string>(_colors);
		this.currentPaintStyle	= _currentPaintStyle;
		this.currentStyleId		= _currentStyleId;
		this.licensed			= false;
	}
}

[System.Serializable]
public class VehicleInventory {
	public string currentVehicleId;
	public List<UserVehicle> vehicles = new List<UserVehicle>();
}
