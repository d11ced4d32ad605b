// Stand-in of the Unity engine (UnityEngine.GL and Gizmos, core module): nothing is drawn, so these do
// nothing but keep the gizmo colour.
namespace UnityEngine
{
	public sealed partial class GL
	{
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}

	public sealed partial class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) { }

		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
