// Stand-in of the Unity engine (UnityEngine.Screen, core module): a fixed 1920x1080 screen that
// SetResolution changes; no window.
namespace UnityEngine
{
	public partial struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }

		public override string ToString() { return width + " x " + height; }
	}

	public sealed partial class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public sealed partial class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static float dpi { get { return 96f; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		public static Resolution currentResolution
		{
			get { return new Resolution { width = width, height = height }; }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
