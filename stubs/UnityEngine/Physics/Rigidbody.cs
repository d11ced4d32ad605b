// Stand-in of the Unity engine (UnityEngine.Rigidbody, physics module): a data holder, nothing is
// simulated. Forces are recorded (addedForce / addedTorque), not integrated, so the body's velocity
// changes only when the code sets it.
namespace UnityEngine
{
	public partial class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public Vector3 centerOfMass { get; set; }

		// Stand-in extras: the sums of every force and torque added, in world space.
		public Vector3 addedForce { get; private set; }
		public Vector3 addedTorque { get; private set; }

		Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		public void AddForce(Vector3 force) { addedForce += force; }

		// A force off the centre of mass also turns the body.
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			addedForce += force;
			addedTorque += Vector3.Cross(position - worldCenterOfMass, force);
		}

		// The velocity of a point of the body: linear plus the spin about the centre of mass.
		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			return velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass);
		}
	}
}
