// Stand-in of the Unity engine (UnityEngine.Application, core module): the player's host facts.
// persistentDataPath comes from GAME_DATA_DIR; OpenURL prints "OpenURL <url>" (there is no browser).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public partial class Application
	{
		public static string identifier { get { return "com.example.game"; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;

		// The desktop player of the host this runs on.
		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
				if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "unity-standin-data");
				dir = Path.GetFullPath(dir);
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}
}
