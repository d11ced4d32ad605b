// Stand-in of the Unity engine (UnityEngine.Rigidbody, physics module): a data holder, nothing is
// simulated. position / rotation are the Transform's; forces are recorded (addedForce / addedTorque),
// not integrated, so the body's velocity changes only when the code sets it.
namespace UnityEngine
{
	public partial class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public Vector3 centerOfMass { get; set; }

		// Stand-in extras: the sums of every force and torque added, in world space.
		public Vector3 addedForce { get; private set; }
		public Vector3 addedTorque { get; private set; }

		bool sleeping;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { addedForce += force; sleeping = false; }

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { addedTorque += torque; sleeping = false; }

		public void MovePosition(Vector3 position) { transform.position = position; }

		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

		// The velocity of a point of the body: linear plus the spin about the centre of mass.
		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			return velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass);
		}

		public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }

		public void WakeUp() { sleeping = false; }

		public bool IsSleeping() { return sleeping; }
	}
}
