/*
 * A plain serializable record for one leaderboard row. The photo field stays null until a texture
 * is assigned.
 */
using UnityEngine;

/// <summary>
/// Leaderboard user.
/// </summary>
[System.Serializable]
public class LeaderboardUser {
	public string playerId;
	public string leaderboardId;
	public int rank;
	public string username;
	public Texture2D photo = null;
	public string score;
	public bool isFriend;

	public LeaderboardUser() {}
}
