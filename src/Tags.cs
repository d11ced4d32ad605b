/// <summary>
/// Unity tag names held as constants. Untagged, Respawn, Finish, Player and MainCamera are Unity's
/// built-in tags, and the rest must be defined in the project. Several values, such as Offroad, Car
/// and Ghost, match names in Layers, but tags and layers are separate Unity settings.
/// </summary>
public class Tags {
	public const string offroad = "Offroad";
	public const string untagged = "Untagged";
	public const string waypointCircuit = "WaypointCircuit";
	public const string radar  = "Radar";
	public const string playerRadar  = "PlayerRadar";
	public const string car = "Car";
	public const string player = "Player";
	public const string AI = "AI";
	public const string spawnpoint = "Respawn";
	public const string UI = "UI";
	public const string waypoint = "Waypoint";
	public const string mainCamera = "MainCamera";
	public const string assist = "Assist";
	public const string wood = "Wood";
	public const string metal = "Metal";
	public const string snow = "Snow";
	public const string ghost = "Ghost";
	public const string cup = "Cup";
	public const string finish = "Finish";
	public const string licenseManager = "LicenseManager";
	public const string arenaCheckSpawnpointsParent = "ArenaCheckSpawnpointsParent";
	public const string replayPositionsParent = "ReplayPositionsParent";
	public const string signs = "Signs";
}
