/*
 * Serializable data types for the car catalogue: paint colours, decal materials, per-level tuning
 * values, and upgrade steps with prices. VehicleSpec.Clone copies a default spec into an existing
 * one field by field. It hands the tuning values to VehicleLevelSpec.Clone.
 */
using System;
using UnityEngine;

[System.Serializable]
public class VehicleColor
{
	public string id;

	public int price;

	public PriceType priceType;

	public Color color = new Color(0f, 0f, 0f, 1f);

	public Color buttonColor = new Color(0f, 0f, 0f, 1f);
}

[System.Serializable]
public class VehicleLevelSpec
{
	public float maxSpeed;

	public float driftLimit;

	public float driftPoint;
	
	public float speedMultiplier;

	public int maxTorque;

	public AnimationCurve motorCurve = new AnimationCurve();

	public void Clone(VehicleLevelSpec m_defaultSpec)
	{
		// The curve is assigned by reference, so both specs share one AnimationCurve and an edit
		// to one shows in the other.
		this.motorCurve = m_defaultSpec.motorCurve;
		this.maxSpeed = m_defaultSpec.maxSpeed;
		this.driftPoint = m_defaultSpec.driftPoint;
		this.driftLimit = m_defaultSpec.driftLimit;
		this.speedMultiplier = m_defaultSpec.speedMultiplier;
		this.maxTorque = m_defaultSpec.maxTorque;
	}
}

[System.Serializable]
public class VehicleSettings
{
	public Vehicle vehicle;

	public MeshRenderer vehicleMesh;
}

[System.Serializable]
public class VehicleSpec
{
	public VehicleLevelSpec technicSpec;

	public int price;

	public PriceType priceType;
	/// <summary>
	/// These garage values are kept as strings and default to "0".
	/// </summary>
	public string garageEngine = "0";
	public string garageTorque = "0";
	public string garageTire = "0";
	public string garageChasis = "0";
	public void Clone(VehicleSpec _defaultSpec)
	{
		// technicSpec must already be non-null on this spec, because Clone writes into it rather
		// than replacing it.
		technicSpec.Clone(_defaultSpec.technicSpec);
		price = _defaultSpec.price;
		priceType = _defaultSpec.priceType;
		garageEngine = _defaultSpec.garageEngine;
		garageTorque = _defaultSpec.garageTorque;
		garageTire = _defaultSpec.garageTire;
		garageChasis = _defaultSpec.garageChasis;
	}
}

[System.Serializable]
public class VehicleStyle
{
	public string id;

	public Material mat;

	public Material lowMat;

	public UIAtlas btnAtlas;

	public string btnSprite;

	public int price;

	public PriceType priceType;

	public Color buttonColor = new Color(0f, 0f, 0f, 1f);
}
