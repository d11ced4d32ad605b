// Stand-in of the Unity engine (UnityEngine.Debug, core module): writes to standard error, so the
// start's standard output stays the player's screen.
using System;

namespace UnityEngine
{
	public partial class Debug
	{
		public static void Log(object message) { Write(null, message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }

		static void Write(string prefix, object message)
		{
			Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
		}
	}
}
