// Stand-in of the Unity engine (UnityEngine.Physics, RaycastHit, physics module): the settings and a
// hit's data only; nothing is simulated.
namespace UnityEngine
{
	public partial class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
	}

	public partial struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
	}
}
