// Stand-in of the Unity engine (UnityEngine.Physics, physics module): the settings only; nothing is
// simulated.
namespace UnityEngine
{
	public partial class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
	}

	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}

	public partial struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
	}
}
