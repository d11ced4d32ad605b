// Stand-in of the Unity engine (UnityEngine.Collision, physics module): the contact the start reports
// to OnCollisionEnter / Stay / Exit; the start sets collider and relativeVelocity (stand-in setters).
namespace UnityEngine
{
	public partial class Collision
	{
		public Collider collider { get; set; }
		public Vector3 relativeVelocity { get; set; }

		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}
}
