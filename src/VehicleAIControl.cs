/*
 * Drives an AI car at its WaypointProgressTracker's target through its VehicleController. Each
 * physics step it steers toward the target and sets the throttle to reach a desired speed: the
 * car's top speed times hizCarpan (the level's rubber-banding factor), lowered toward
 * cautiousSpeedFactor as the route ahead turns away from the car's heading. When not driving it
 * gives no input.
 */
using UnityEngine;

public class VehicleAIControl : MonoBehaviour
{
	public float hizCarpan = 1f;

	[SerializeField]
	private float steerSensitivity = 0.05f;
	[SerializeField]
	private float accelSensitivity = 0.04f;
	[SerializeField]
	private float cautiousMaxAngle = 50f;
	[SerializeField]
	private float cautiousSpeedFactor = 0.5f;
	[SerializeField]
	private GameObject shadow;

	private bool driving;

	private Transform m_transform;
	private VehicleController vehicleController;
	private WaypointProgressTracker tracker;

	void Awake()
	{
		m_transform = transform;
		vehicleController = GetComponent<VehicleController>();
		tracker = GetComponent<WaypointProgressTracker>();
	}

	public void SetDriving(bool isDriving)
	{
		driving = isDriving;
	}

	public void ActivateShadow(bool active)
	{
		shadow.SetActive(active);
	}

	/// <summary>
	/// The target's forward is the route direction ahead, so its angle to the car's forward
	/// measures the coming turn: at cautiousMaxAngle or more the desired speed is
	/// cautiousSpeedFactor of the top speed. Speeds are in km/h, like maxSpeed.
	/// </summary>
	public void CustomFixedUpdate()
	{
		if (!driving)
		{
			vehicleController.Move(0f, 0f, 0f, 0f);
			return;
		}

		Transform target = tracker.target;
		Vector3 localTarget = m_transform.InverseTransformPoint(target.position);
		float targetAngle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;
		float steer = Mathf.Clamp(targetAngle * steerSensitivity, -1f, 1f);

		float topSpeed = vehicleController.maxSpeed * hizCarpan;
		float cornerAngle = Vector3.Angle(target.forward, m_transform.forward);
		float desiredSpeed = Mathf.Lerp(topSpeed, topSpeed * cautiousSpeedFactor, Mathf.InverseLerp(0f, cautiousMaxAngle, cornerAngle));

		float speedDiff = desiredSpeed - vehicleController.currentSpeedKMH;
		float accel = Mathf.Clamp01(speedDiff * accelSensitivity);
		float footbrake = Mathf.Clamp01(-speedDiff * accelSensitivity);

		vehicleController.Move(steer, accel, footbrake, 0f);
	}
}
