// Stand-in of the Unity engine (UnityEngine.QualitySettings, core module): the chosen level and vsync,
// kept as values (nothing is drawn).
namespace UnityEngine
{
	public sealed partial class QualitySettings
	{
		static int level;

		public static int vSyncCount { get; set; } = 1;

		public static int GetQualityLevel() { return level; }

		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }

		public static void SetQualityLevel(int index) { level = index; }
	}
}
