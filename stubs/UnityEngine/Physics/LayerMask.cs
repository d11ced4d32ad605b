// Stand-in of the Unity engine (UnityEngine.LayerMask, core module): Unity's built-in layers plus the
// layers of the game's project settings (user layers from 8), looked up by name.
namespace UnityEngine
{
	public partial struct LayerMask
	{
		static readonly string[] names =
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Road", "Opponent", "Ghost", "Player", "AI", "AIRefresh", "PlayerRefresh", "Waypoint",
			"LapTrigger", "Offroad", "Car", "ReplayCameraTrigger", "Wheel", "OnlyPlayerInteraction", "Plant", "Duba"
		};

		// -1 for a name no layer has.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			return System.Array.IndexOf(names, layerName);
		}
	}
}
