// Stand-in of the Unity engine (UnityEngine.PhysicMaterial, physics module): a data holder.
namespace UnityEngine
{
	public partial class PhysicMaterial : Object
	{
		public float dynamicFriction { get; set; } = 0.6f;
		public float staticFriction { get; set; } = 0.6f;
		public float bounciness { get; set; }

		public PhysicMaterial() { }

		public PhysicMaterial(string name) { this.name = name; }
	}
}
