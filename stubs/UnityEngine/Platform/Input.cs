// Stand-in of the Unity engine (UnityEngine.Input, input module): no device; the start and the tests
// hold keys and axes with the stand-in setters SetKey / SetAxis. GetKeyDown is true during the frame
// after the key went down: the frame loop calls Input.EndFrame() at the end of every frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Gyroscope
	{
		public bool enabled { get; set; }
	}

	public partial class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> wentDown = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Gyroscope m_Gyro = new Gyroscope();

		// Stand-in extra: press (true) or release (false) a key.
		public static void SetKey(KeyCode key, bool down)
		{
			if (!down) held.Remove(key);
			else if (held.Add(key)) wentDown.Add(key);
		}

		// Stand-in extra: hold an axis at a value (-1..1); 0 lets it go.
		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = Mathf.Clamp(value, -1f, 1f);
		}

		// Stand-in extra: the frame loop calls this at the end of each frame.
		public static void EndFrame()
		{
			wentDown.Clear();
		}

		// Lets go of every key and axis (EngineLoop.Reset may call it).
		public static void ResetInputAxes()
		{
			held.Clear();
			axes.Clear();
			EndFrame();
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return wentDown.Contains(key); }

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		// Stand-in extra setter: the device's acceleration (the start or a test tilts the device).
		public static Vector3 acceleration { get; set; }

		public static Gyroscope gyro { get { return m_Gyro; } }

		public static bool compensateSensors { get; set; } = true;
	}
}
