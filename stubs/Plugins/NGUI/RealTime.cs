// Stand-in of NGUI (RealTime): time that runs while the game is paused (the engine's unscaled time).
using UnityEngine;

public static partial class RealTime
{
	public static float time { get { return Time.unscaledTime; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
