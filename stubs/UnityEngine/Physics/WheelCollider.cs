// Stand-in of the Unity engine (UnityEngine.WheelCollider, physics module): a data holder. Nothing is
// simulated, so the wheel never touches ground: GetGroundHit is false and the pose hangs at full
// suspension drop, turned by steerAngle.
namespace UnityEngine
{
	public partial struct WheelFrictionCurve
	{
		public float extremumSlip { get; set; }
		public float extremumValue { get; set; }
	}

	public partial struct WheelHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Vector3 forwardDir { get; set; }
		public Vector3 sidewaysDir { get; set; }
		public float force { get; set; }
		public float sidewaysSlip { get; set; }
	}

	public partial class WheelCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float suspensionDistance { get; set; } = 0.3f;
		public float motorTorque { get; set; }
		public float brakeTorque { get; set; }
		public float steerAngle { get; set; }

		// Unity's default for a new wheel.
		public WheelFrictionCurve sidewaysFriction { get; set; } = new WheelFrictionCurve { extremumSlip = 0.2f, extremumValue = 1f };

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			return false;
		}

		public void GetWorldPose(out Vector3 pos, out Quaternion quat)
		{
			pos = transform.TransformPoint(center) - transform.up * suspensionDistance;
			quat = transform.rotation * Quaternion.Euler(0f, steerAngle, 0f);
		}
	}
}
