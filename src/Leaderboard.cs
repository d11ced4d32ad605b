/*
 * Holds a leaderboard's score type and its per-platform ids. The leaderboardId property returns
 * the Android id whatever the platform.
 */
using UnityEngine;

[System.Serializable]
public class Leaderboard {
	public ScoreType scoreType;
	public int gsId;
	public string androidId;
	public string iosId;

	public Leaderboard() {}

	public Leaderboard(ScoreType _scoreType, string _android_id = "", string _ios_id = "") {
		scoreType 	= _scoreType;
		androidId 	= _android_id;
		iosId 		= _ios_id;
	}

	public string leaderboardId { 
		get { 
			return androidId;
		}
	}
}
