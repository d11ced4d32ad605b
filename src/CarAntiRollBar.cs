/*
 * Anti-roll bars for both axles: each physics step it compares the suspension travel of the left
 * and right wheel of an axle and pushes the more extended side down and the more compressed side
 * up, in proportion to the difference, so the body leans less in corners.
 */
using UnityEngine;

public class CarAntiRollBar : MonoBehaviour
{
	[SerializeField]
	private float antiRoll = 5000f;

	private VehicleController vehicleController;
	private Rigidbody m_rigidbody;

	void Awake()
	{
		vehicleController = GetComponentInParent<VehicleController>();
		m_rigidbody = GetComponentInParent<Rigidbody>();
	}

	/// <summary>
	/// Runs after VehicleController.CustomFixedUpdate, which has just read every wheel's ground hit.
	/// Wheels 0 and 1 are the front axle, 2 and 3 the rear, as the controller orders them.
	/// </summary>
	public void CustomFixedUpdate()
	{
		WheelData[] wheels = vehicleController.wheelData;
		Stabilize(wheels[0], wheels[1]);
		Stabilize(wheels[2], wheels[3]);
	}

	/// <summary>
	/// 0 is fully compressed and 1 fully extended; a wheel in the air counts as fully extended.
	/// </summary>
	private float Travel(WheelData wd)
	{
		if (!wd.grounded)
			return 1f;
		return (-wd.transform.InverseTransformPoint(wd.hit.point).y - wd.collider.radius) / wd.collider.suspensionDistance;
	}

	private void Stabilize(WheelData left, WheelData right)
	{
		float force = (Travel(left) - Travel(right)) * antiRoll;
		if (left.grounded)
			m_rigidbody.AddForceAtPosition(left.transform.up * -force, left.transform.position);
		if (right.grounded)
			m_rigidbody.AddForceAtPosition(right.transform.up * force, right.transform.position);
	}
}
