// Stand-in of the Unity engine (UnityEngine.QualitySettings, core module): vsync kept as a value
// (nothing is drawn).
namespace UnityEngine
{
	public sealed partial class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}
}
