/*
 * Holds leaderboard ids as constants and maps a scene name joined to a score type name onto them.
 * FindLeaderboard does the lookup, and an empty achievements map is exposed alongside.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GPGSIds {
	public const string leaderboard_alpine_1 				= "YOUR_LEADERBOARD_ID_ALPINE_1";
	public const string leaderboard_alpine_2 				= "YOUR_LEADERBOARD_ID_ALPINE_2";
	public const string leaderboard_alpine_3 				= "YOUR_LEADERBOARD_ID_ALPINE_3";

	public const string leaderboard_canyon_1 				= "YOUR_LEADERBOARD_ID_CANYON_1";
	public const string leaderboard_canyon_2 				= "YOUR_LEADERBOARD_ID_CANYON_2";
	public const string leaderboard_canyon_3 				= "YOUR_LEADERBOARD_ID_CANYON_3";

	public const string leaderboard_arctic_1 				= "YOUR_LEADERBOARD_ID_ARCTIC_1";
	public const string leaderboard_arctic_2 				= "YOUR_LEADERBOARD_ID_ARCTIC_2";
	public const string leaderboard_arctic_3 				= "YOUR_LEADERBOARD_ID_ARCTIC_3";


	public const string leaderboard_alpine_arena 			= "YOUR_LEADERBOARD_ID_ALPINE_ARENA";
	public const string leaderboard_canyon_arena 			= "YOUR_LEADERBOARD_ID_CANYON_ARENA";
	public const string leaderboard_arctic_arena 			= "YOUR_LEADERBOARD_ID_ARCTIC_ARENA";

	public const string leaderboard_drift					= "";
	public const string leaderboard_overtake				= "";

	/// <summary>
	/// Each key is the scene name followed directly by ScoreType.ToString(), e.g. "Canyon1" with a
	/// type named TimeTrial gives "Canyon1TimeTrial".
	/// </summary>
	public static Dictionary<string, string> leaderboards = new Dictionary<string, string>(){
		{ "Alpine1TimeTrial", leaderboard_alpine_1 },
		{ "Alpine2TimeTrial", leaderboard_alpine_2 },
		{ "Alpine3TimeTrial", leaderboard_alpine_3 },
		{ "Arctic1TimeTrial", leaderboard_arctic_1 },
		{ "Arctic2TimeTrial", leaderboard_arctic_2 },
		{ "Arctic3TimeTrial", leaderboard_arctic_3 },
		{ "Canyon1TimeTrial", leaderboard_canyon_1 },
		{ "Canyon2TimeTrial", leaderboard_canyon_2 },
		{ "Canyon3TimeTrial", leaderboard_canyon_3 },
		{ "CanyonArenaDrift", leaderboard_canyon_arena },
		{ "AlpineArenaDrift", leaderboard_alpine_arena },
		{ "ArcticArenaDrift", leaderboard_arctic_arena }
	};

	/// <summary>
	/// Returns null instead of throwing when no key matches. Android_GameServices.SubmitScore
	/// treats a null or empty id as nothing to send.
	/// </summary>
	public static string FindLeaderboard ( string sceneName, ScoreType scoreType ) {
		if ( leaderboards.ContainsKey ( sceneName + scoreType.ToString() ) ) {
			return leaderboards[sceneName + scoreType.ToString()];
		}
		return null;
	}

	/// <summary>
	/// It starts empty and nothing in this class fills it.
	/// </summary>
	public static Dictionary<string, string> achievements = new Dictionary<string, string>();
}
