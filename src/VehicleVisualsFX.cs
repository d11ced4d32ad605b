/*
 * The player car's body effects, kept as state: the exhaust flame after each gear-change bump, the
 * brake lights while the controller brakes, and sparks while the body scrapes along something
 * fast. VehicleCamera disables the component in the cockpit view, which turns every effect off.
 */
using UnityEngine;

public class VehicleVisualsFX : MonoBehaviour
{
	public GameObject exhaustFlame;
	public GameObject brakeLights;
	public GameObject sparks;

	[SerializeField]
	private float exhaustTime = 0.15f;
	[SerializeField]
	private float sparkTime = 0.1f;
	[SerializeField]
	private float minSparkSpeed = 5f;

	[HideInInspector]
	public int exhaustBumps;

	private float lastExhaustBump;
	private float lastSpark;

	private VehicleController vehicleController;

	public void Init()
	{
		vehicleController = GetComponent<VehicleController>();
		exhaustBumps = 0;
		exhaustFlame.SetActive(false);
		brakeLights.SetActive(false);
		sparks.SetActive(false);
	}

	public void ExhaustBump()
	{
		exhaustBumps++;
		lastExhaustBump = Time.time;
		exhaustFlame.SetActive(enabled);
	}

	/// <summary>
	/// A contact slower than minSparkSpeed (relative velocity) throws no sparks.
	/// </summary>
	public void CollisionStay(Collision col)
	{
		if (col.relativeVelocity.sqrMagnitude < minSparkSpeed * minSparkSpeed)
			return;
		lastSpark = Time.time;
		sparks.SetActive(enabled);
	}

	/// <summary>
	/// The flame and the sparks go out once exhaustTime and sparkTime have passed without a new
	/// bump or scrape.
	/// </summary>
	public void CustomUpdate()
	{
		if (!enabled)
			return;
		brakeLights.SetActive(vehicleController.turnOnStopLight);
		if (exhaustFlame.activeSelf && Time.time > lastExhaustBump + exhaustTime)
			exhaustFlame.SetActive(false);
		if (sparks.activeSelf && Time.time > lastSpark + sparkTime)
			sparks.SetActive(false);
	}

	void OnDisable()
	{
		exhaustFlame.SetActive(false);
		brakeLights.SetActive(false);
		sparks.SetActive(false);
	}
}
