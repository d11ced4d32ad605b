/*
 * Abstract base for a platform game-services client. It holds the state callers read (completion
 * flags, the signed-in profile, friends, achievements and best scores) and declares the operations
 * each platform implements.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class GSObject {
	#region Flags
	/// <summary>
	/// There is one completion flag per login stage. Android_GameServices sets them to false when a
	/// login starts, and to true as each stage ends or the login is aborted.
	/// </summary>
	public bool isLoginCallFinished;
	public bool isScoresCallFinished;
	public bool isAchievementsCallFinished;
	public bool isFriendsCallFinished;

	/// <summary>
	/// True only while an authenticate call is pending; a new Login and SubmitScore are refused
	/// while it is set.
	/// </summary>
	public bool isAuthenticating;

	public bool isTryLoadingMail;
	#endregion


	public ServiceUserProfile profile;

	public Dictionary<string, ServiceFriend> serviceFriends = new Dictionary<string, ServiceFriend>();
	public string[] friendIds;
	public bool shouldGetFriends = true;
	public bool getOnlyFriends;

	public List<string> completedAchievements = new List<string>();

	public Dictionary<string, Achievement> allAchievements = new Dictionary<string, Achievement>();

	/// <summary>
	/// When false, a login skips fetching leaderboard scores and marks that stage done at once.
	/// </summary>
	public bool shouldSyncServices = true;

	/// <summary>
	/// Keyed by leaderboard id, holding the player's last loaded positive score.
	/// </summary>
	public Dictionary<string, long> playerLeaderScores = new Dictionary<string, long>();
	public abstract bool isLoginFinished { get; }
	public abstract void Init();
	public abstract void OnLoggedIn();
	public abstract void AttachListeners();
	public abstract void DetachListeners();

	public abstract UnityEngine.Texture2D profilePhoto { get; }
	
	public abstract bool IsUserLoggedIn ();
	public abstract void Login ();
	public abstract void LoginAndShowLeaderboard ( string leaderboardId );
	public abstract void Logout ();
	public abstract void AbortLogin ();

	public abstract void TryGetEmail ();

	public abstract void ShowCustomMsg ( string title, string message, float duration );

	public abstract void ShowLeaderboardUI ( string leaderboardId );
	public abstract void GetLocalUserPhoto ();

	public abstract void GetFriends ();
	public abstract void LoadFriendPhoto ( string userId, UITexture uiTexture );

	public abstract void CompleteAchievement ( string identifier, bool showBanner );
	public abstract void GetPlayerAchievements ();
	public abstract void GetAchievementsMetadata ();
	public abstract void ResetPlayerAchievements ();

	public abstract void GetPlayerScore ( string _leaderboardId );
	public abstract void SubmitScore ( long _score, string _leaderboardId, bool getPlayerScore = false );
}
