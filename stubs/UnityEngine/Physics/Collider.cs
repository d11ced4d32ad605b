// Stand-in of the Unity engine (UnityEngine.Collider and the box / mesh colliders, physics module):
// data holders; contacts reach the scripts only when the start reports them.
namespace UnityEngine
{
	public partial class Collider : Component
	{
		public PhysicMaterial sharedMaterial { get; set; }

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}

	public partial class BoxCollider : Collider
	{
	}

	public partial class MeshCollider : Collider
	{
	}
}
