// Stand-in of the Unity engine (UnityEngine.Time, core module): deterministic, no wall clock. Each
// EngineLoop frame is one fixed step (fixedDeltaTime, 0.02 s) of unscaled time and that step times
// timeScale of game time.
namespace UnityEngine
{
	public partial class Time
	{
		internal static double s_Time;
		internal static double s_UnscaledTime;
		internal static double s_FixedTime;
		internal static double s_LevelLoadTime;
		internal static float s_DeltaTime = 0.02f;
		internal static float s_UnscaledDeltaTime = 0.02f;
		internal static int s_FrameCount;
		static float s_TimeScale = 1f;
		static float s_FixedDeltaTime = 0.02f;
		static float s_MaximumDeltaTime = 0.3333333f;

		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float unscaledTime { get { return (float)s_UnscaledTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		public static float realtimeSinceStartup { get { return (float)s_UnscaledTime; } }
		public static float fixedTime { get { return (float)s_FixedTime; } }
		public static float timeSinceLevelLoad { get { return (float)(s_Time - s_LevelLoadTime); } }
		public static int frameCount { get { return s_FrameCount; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value; }
		}

		public static float fixedDeltaTime
		{
			get { return s_FixedDeltaTime; }
			set { s_FixedDeltaTime = value; }
		}

		public static float maximumDeltaTime
		{
			get { return s_MaximumDeltaTime; }
			set { s_MaximumDeltaTime = value; }
		}

		internal static void Reset()
		{
			s_Time = s_UnscaledTime = s_FixedTime = s_LevelLoadTime = 0;
			s_DeltaTime = s_UnscaledDeltaTime = 0.02f;
			s_FrameCount = 0;
			s_TimeScale = 1f;
			s_FixedDeltaTime = 0.02f;
			s_MaximumDeltaTime = 0.3333333f;
		}
	}
}
