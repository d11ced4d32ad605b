// Stand-in of the Unity engine (UnityEngine.Collider and the box / mesh colliders, physics module):
// data holders; contacts reach the scripts only when the start reports them.
namespace UnityEngine
{
	public partial class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public PhysicMaterial sharedMaterial { get; set; }

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public partial class MeshCollider : Collider
	{
		public bool convex { get; set; }
	}
}
