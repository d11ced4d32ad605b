// Stand-in of the Unity engine (UnityEngine.Collision, physics module): a contact for OnCollisionEnter /
// Stay / Exit, which reaches the scripts only when the start reports one; it sets collider and
// relativeVelocity (stand-in setters).
namespace UnityEngine
{
	public partial class Collision
	{
		public Collider collider { get; set; }
		public Vector3 relativeVelocity { get; set; }

		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
	}
}
