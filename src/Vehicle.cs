/*
 * Holds one car's catalogue entry: prices, prefabs, camera points, paints, decals and upgrade
 * specs. FindColor and FindStyle search linearly by id. Each returns the first match, or null when
 * no entry matches.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Vehicle
{
	public string vehicleId;

	public string RRD_vehicleId;

	public VehicleClass vehicleClass;

	public string brand;

	public string model;

	public int price;

	public PriceType priceType;

	public int stylePrice;

	public UIAtlas menuAtlas;

	public string menuSpriteName;

	[HideInInspector]
	public GameObject playerPrefab;

	public GameObject aiPrefab;

	public GameObject garagePrefab;

	public GameObject ghostPrefab;

	public CameraSettings cameraSettings;

	[HideInInspector]
	public GameObject garageObj;

	public GameObject sceneObj;

	public SetVehicleStyle vehicleStyleScript;

	public Material defaultMaterial;

	public Material lowMaterial;

	public VehicleStyle[] stickers;

	public VehicleColor[] colors;

	public int level;

	public int maxUpgradeLevel;

	public VehicleSpec defaultSpecs;

	public VehicleSpec[] upgrades;

	/// <summary>
	/// Starts as an empty spec rather than null, so it can be filled with Clone.
	/// </summary>
	public VehicleSpec currentSpec = new VehicleSpec();

	public ReplayData introData;

	public VehicleColor FindColor(string id)
	{
		for (int i = 0; i < colors.Length; i++)
		{
			if (colors[i].id == id)
			{
				return colors[i];
			}
		}
		return null;
	}

	public VehicleStyle FindStyle(string id)
	{
		for (int i = 0; i < stickers.Length; i++)
		{
			if (stickers[i].id == id)
			{
				return stickers[i];
			}
		}
		return null;
	}
}
