using UnityEngine;

/// <summary>
/// One wheel's per-step state, filled by VehicleController from its WheelCollider: the ground hit,
/// the tire velocity and slip, and the ground material under it.
/// </summary>
public partial class WheelData {
	public WheelCollider collider;
	public Transform transform;
	public Wheel wheel;

	public bool isBraking;
	public Vector3 origin;

	public bool grounded;
	public WheelHit hit;
	public RaycastHit rayHit;

	public Vector3 velocity;
	public Vector2 localVelocity;
	public float angularVelocity;
	public Vector2 tireSlip;
	public float combinedTireSlip;
	public float downforceRatio;

	public PhysicMaterial lastPhysicMaterial;
	public GroundMaterial groundMaterial;
}
