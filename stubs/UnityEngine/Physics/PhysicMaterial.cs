// Stand-in of the Unity engine (UnityEngine.PhysicMaterial, physics module): a named surface (ground
// materials are told apart by it); nothing is simulated.
namespace UnityEngine
{
	public partial class PhysicMaterial : Object
	{
	}
}
