/*
 * Implements the game-services client on Google Play Games, through Unity's Social API and the
 * Play Games platform. Init must run first: it activates the platform, and every cast of
 * Social.localUser to PlayGamesLocalUser relies on that. Login clears the four completion flags
 * and authenticates, and OnLoginProgress then routes to OnLoggedIn or OnLoginFailed. OnLoggedIn
 * loads or stores the cached profile and may send one score request per leaderboard.
 * isLoginFinished turns true once both the login and score flags are set. The achievement path
 * goes from GetAchievementsMetadata to its callback, then to GetPlayerAchievements, and ends with
 * GameManager.SyncAchievements.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using Prime31;

public class Android_GameServices : GSObject {
	private int loadedScores = 0;

	public Android_GameServices() : base () {}

	public override void Init () {
		// RequestEmail is what lets PlayGamesLocalUser.Email return an address later in
		// TryGetEmail and OnLoggedIn.
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.RequestEmail()
			.Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = false;
		PlayGamesPlatform.Activate();
	}

	public override UnityEngine.Texture2D profilePhoto {
		get {
			return ((PlayGamesLocalUser) Social.localUser).image;
		}
	}

	public override bool isLoginFinished {
		get {
			// Friends and achievements flags are ignored here, so the login counts as finished
			// once authentication and the score sync are done.
			return isLoginCallFinished && isScoresCallFinished;
		}
	}

	public override bool IsUserLoggedIn ()
	{
		return Social.Active.localUser.authenticated;
	}

	/// <summary>
	/// This path leaves the completion flags untouched, and a failed sign-in shows nothing.
	/// </summary>
	public override void LoginAndShowLeaderboard (string leaderboardId)	{
		isAuthenticating = true;
		((PlayGamesLocalUser) Social.localUser).Authenticate ( delegate ( bool success ) {
			isAuthenticating = false;
			if ( success ) {
				ShowLeaderboardUI ( leaderboardId );
			}
		});
	}

	public override void ShowLeaderboardUI ( string id ) {
		PlayGamesPlatform.Instance.ShowLeaderboardUI( id );
	}

	public override void Login ()
	{
		Custom.DebugLog("Android login cagirildi", Custom.DebugType.GameServices);

		// A second call is refused only while a sign-in is pending and unfinished; otherwise the
		// flags are reset and authentication starts over.
		if ( !isLoginFinished && isAuthenticating ) {
			Custom.DebugLog("ZATEN GAME SERViSLERE GiRiŞ YAPiLiYOR", Custom.DebugType.GameServices);
			return;
		}
		isLoginCallFinished = false;
		isFriendsCallFinished = false;
		isScoresCallFinished = false;
		isAchievementsCallFinished = false;
		isAuthenticating = true;
		((PlayGamesLocalUser) Social.localUser).Authenticate ( OnLoginProgress );
	}

	/// <summary>
	/// Setting every flag to true makes isLoginFinished true, so anything waiting on the login
	/// stops. isAuthenticating and the profile are left as they are.
	/// </summary>
	public override void AbortLogin ()
	{
		isLoginCallFinished = true;

		isFriendsCallFinished = true;
		isScoresCallFinished = true;
		isAchievementsCallFinished = true;
	}

	private void OnLoginProgress ( bool success ){
		isAuthenticating = false;
		if ( success ) {
			OnLoggedIn ();
		} else {
			OnLoginFailed ();
		}
	}

	public override void TryGetEmail ()
	{
		string email = ((PlayGamesLocalUser) Social.localUser).Email;

		// An empty result keeps whatever email the profile already had. isTryLoadingMail is
		// cleared on both branches.
		if ( !string.IsNullOrEmpty(email) ) {
			profile.email = email;
		}else {
			Custom.DebugLog ("TryGetEmail() E-POSTA ADRESI CEKILEMEDI", Custom.DebugType.GameServices);
		}
		isTryLoadingMail = false;
	}

	public override void OnLoggedIn ()
	{
		Custom.DebugLog("OnLoggedIn() CALISTI", Custom.DebugType.GameServices);

		if ( ((PlayGamesLocalUser)Social.localUser) != null ) {
			Custom.DebugLog( string.Format("LOCAL USER GIRIS YAPTI: isim: {0} {1} {2} {3}",
			                               GooglePlayGames.PlayGamesPlatform.Instance.GetUserDisplayName() ,
			                               ((PlayGamesLocalUser)Social.localUser).id,
			                               ((PlayGamesLocalUser)Social.localUser).userName,
			                               ((PlayGamesLocalUser)Social.localUser).Email),
			                Custom.DebugType.GameServices );
		}else {
			// Without a local user the login is aborted, so the completion flags still end up
			// true.
			Custom.DebugLog("HATA: LOCAL USER BULUNAMADI", Custom.DebugType.GameServices);
			AbortLogin();
			return;
		}

		// The cached profile wins once saved; later sign-ins of the same account read it instead of
		// the live account data.
		if ( !ES2.Exists("Profile_GS") || ES2.Load<ServiceUserProfile>("Profile_GS").playerId != ((PlayGamesLocalUser)Social.localUser).id ) {
			// A new or different account gets a fresh profile built from live data and saved under
			// "Profile_GS"; that saved copy is what the next branch reads back.
			profile = new ServiceUserProfile();
			profile.playerId = ((PlayGamesLocalUser)Social.localUser).id;
			profile.username = ((PlayGamesLocalUser)Social.localUser).userName;
			profile.displayName = GooglePlayGames.PlayGamesPlatform.Instance.GetUserDisplayName();
			profile.email = ((PlayGamesLocalUser)Social.localUser).Email;
			profile.media = SocialMediaName.GameServices;

			using(ES2Writer writer = ES2Writer.Create("Profile_GS")) {
				writer.Write(profile);
				writer.Save(false);
			}
		}else if ( ES2.Exists("Profile_GS") ) {
			using(ES2Reader reader = ES2Reader.Create("Profile_GS")) {
				this.profile = reader.Read<ServiceUserProfile>();
			}
		}
		// After these are set, GetFriends and GetPlayerAchievements return at once until a new
		// Login resets the flags.
		isFriendsCallFinished = true;
		isAchievementsCallFinished = true;

		if ( this.shouldSyncServices ) {
			// isScoresCallFinished stays false until the per-leaderboard callbacks have all been
			// counted in OnLeaderboardScoreLoaded.
			this.GetPlayerAllScores ();
			if ( Delegates.OnSomethingLoading != null ) {
				Delegates.OnSomethingLoading ( true, "Syncing your account...Please wait..", string.Empty, 0.9f, true, 8f);
			}
		}else {
			isScoresCallFinished = true;
			isAchievementsCallFinished = true;
		}

		// isLoginFinished does not turn true here if a score sync is still running, because it
		// also needs the scores flag.
		isLoginCallFinished = true;
	}

	public override void Logout ()
	{
		// Sign-out is only attempted for an authenticated user.
		if (IsUserLoggedIn()) {
			((PlayGamesPlatform) Social.Active).SignOut ();
		}
	}

	private void OnLoginFailed () {
  		AbortLogin();
		Custom.DebugLog("OnLoginFailed() CALISTI", Custom.DebugType.GameServices);
	}

	public override void GetFriends () {
		if ( isFriendsCallFinished ) {
			return;
		}
		Custom.DebugLog("GetFriends ()", Custom.DebugType.GameServices);

		try {
						((PlayGamesLocalUser)Social.localUser).LoadFriends(OnFriendsLoaded);
				} catch (Exception e) {
						Custom.DebugLog("ARKADAS CEKERKEN HATA OLUSTU : " + e, Custom.DebugType.None);
						// A throwing LoadFriends still marks the friends stage as done, so the
						// login does not wait on it.
						isFriendsCallFinished = true;
				}
	}
		
	private void OnFriendsLoaded ( bool success ) {
	}

	public override void LoadFriendPhoto ( string userId, UITexture uiTexture )
	{
		// The texture is left unchanged when the friend is unknown or has no photo yet.
		if (this.serviceFriends.ContainsKey(userId)) {
			if ( this.serviceFriends[userId].photo != null ) {
				uiTexture.mainTexture = this.serviceFriends[userId].photo;
			}
		}
	}

	public override void GetLocalUserPhoto ()
	{
	}
		
	public override void SubmitScore ( long _score  , string _leaderboardId , bool getPlayerScore = false) {
		// Empty ids and scores of zero or below are never reported.
		if ( string.IsNullOrEmpty ( _leaderboardId ) || _score <= 0 ) { return;}

		// A score submitted during authentication is dropped, not queued.
		if ( isAuthenticating ) {
			Custom.DebugLog ( "auth yapiliyor, skor gonderilmicek" , Custom.DebugType.GameServices);
			return;
		}

		PlayGamesPlatform.Instance.ReportScore( _score,
		                                       _leaderboardId,
		                                       (bool success) => { 
			// The refresh runs whether or not the report succeeded.
			if ( getPlayerScore ) {
				GetPlayerScore(_leaderboardId);
			}

			Custom.DebugLog ( "LIDER TABLOSU SKOR GONDERILDI: " + _leaderboardId + " => " + _score , Custom.DebugType.GameServices);
		});
	}

	public override void GetPlayerScore ( string _leaderboardId) {
		if ( string.IsNullOrEmpty ( _leaderboardId ) ) {
			// An empty id counts toward the sync total without sending a request.
			this.loadedScores++;
			return;
		}
		Custom.DebugLog ( "GetPlayerScore (" + _leaderboardId + ")" , Custom.DebugType.GameServices);
		// The query asks for one player-centred row from the social all-time board; the player's
		// own score comes back in data.PlayerScore.
		PlayGamesPlatform.Instance.LoadScores ( _leaderboardId, LeaderboardStart.PlayerCentered, 1, LeaderboardCollection.Social, LeaderboardTimeSpan.AllTime , OnLeaderboardScoreLoaded);
	}

	private void OnLeaderboardScoreLoaded( LeaderboardScoreData data ){
		// Counted and checked before the validity checks, so failed responses still complete the sync.
		this.loadedScores++;
		// For example, with three ids where one is empty, the empty one makes the count 1 at once,
		// and the two callbacks bring it to 3, which sets the flag.
		if ( this.loadedScores >= GameManager.Instance.leaderboardsId.Count ) {
			this.isScoresCallFinished = true;
		}
		if ( data == null) {
			Custom.DebugLog ( "GetPlayerScore() cevap, data bos" , Custom.DebugType.GameServices);
			return;
		}
		Custom.DebugLog ( "GetPlayerScore() cevap, status: " + data.Status + " Valid:" + data.Valid , Custom.DebugType.GameServices);
		if ( !data.Valid || data.Status != ResponseStatus.Success) {	return; }
		if ( data.PlayerScore != null ) {
			Custom.DebugLog ( "Status: " + data.Status + " KULLANICININ SKORU GELDI, leaderboardId: " + data.Id + " " + data.PlayerScore.formattedValue, Custom.DebugType.None );
			// Only a positive rank and value are stored, and a newer value overwrites an older one
			// for the same board.
			if ( data.PlayerScore.rank > 0 && data.PlayerScore.value > 0 ) {
				if ( playerLeaderScores.ContainsKey(data.Id) ) {
					playerLeaderScores[data.Id] = data.PlayerScore.value;
				}else {
					playerLeaderScores.Add(data.Id, data.PlayerScore.value);
				}
			}
		}
	}

	private void GetPlayerAllScores () {
		// Login resets this flag first; this guard stops a second sync once one has finished or
		// been aborted.
		if ( isScoresCallFinished ) {
			return;
		}
		// The count is reset before the requests go out, so earlier callbacks do not count toward
		// this sync.
		this.loadedScores = 0;
		Custom.DebugLog ( "GetPlayerAllScores() CAGIRILDI" , Custom.DebugType.GameServices);
		for (int i=0;i<GameManager.Instance.leaderboardsId.Count;i++) {
			GetPlayerScore(GameManager.Instance.leaderboardsId[i]);
		}
	}
		

	public override void ResetPlayerAchievements () {
		Custom.DebugLog ( "ResetPlayerAchievements()" , Custom.DebugType.GameServices);
	}

	public override void GetPlayerAchievements () {
		if ( isAchievementsCallFinished ) {
			return;
		}
		Custom.DebugLog ( "GetPlayerAchievements()" , Custom.DebugType.GameServices);
		PlayGamesPlatform.Instance.LoadAchievements(OnPlayerAchievementsLoaded);
	}

	private void OnPlayerAchievementsLoaded ( IAchievement[] achs ) {
		Custom.DebugLog ( "GetPlayerAchievements() SONA ERDI" , Custom.DebugType.GameServices);
		if ( achs != null && achs.Length > 0 ) {
			// The list is replaced only when the array is non-empty; otherwise the previous list
			// stays.
			completedAchievements = new List<string>();
			for (int i=0;i<achs.Length;i++) {

				IAchievement ach = achs[i];
				if ( ach.completed ) {
					completedAchievements.Add(ach.id);
					// Completed ids that are missing from the metadata are added to the list only.
					if ( allAchievements.ContainsKey(ach.id) ) {
						allAchievements[ach.id].completed = true;
					}
				}
			}
			Utils.logObject ( completedAchievements );
		}else {
			Custom.DebugLog ( "PLAYER ACHIEVEMENTS YOK" , Custom.DebugType.GameServices);
		}
		// The flag is set and the sync is run on both branches, so an empty result still finishes
		// this stage.
		isAchievementsCallFinished = true;

		GameManager.Instance.SyncAchievements ();
	}

	public override void GetAchievementsMetadata () {
		Custom.DebugLog ( "GetAchievementsMetadata()" , Custom.DebugType.GameServices);
		PlayGamesPlatform.Instance.LoadAchievementDescriptions(OnAchievementMetadataLoaded);
	}

	private void OnAchievementMetadataLoaded ( IAchievementDescription[] descriptions )	{
		if ( descriptions.Length> 0) {
			// The map is rebuilt only when descriptions exist. Dictionary.Add throws if two
			// descriptions share an id.
			allAchievements = new Dictionary<string, Achievement>();

			for (int i=0;i<descriptions.Length;i++) {
				IAchievementDescription desc = descriptions[i];
				Achievement tempAch = new Achievement();
				tempAch.androidId = desc.id;
				tempAch.achievementId = desc.id;
				tempAch.title = desc.title;
				tempAch.unachievedDescription = desc.unachievedDescription;
				// description takes the unachieved text, the same as unachievedDescription.
				tempAch.description = desc.unachievedDescription;
				allAchievements.Add(desc.id, tempAch);
			}
			Utils.logObject ( allAchievements );
		}else {
			Custom.DebugLog ( "ACHIEVEMENTS META DATA YOK" , Custom.DebugType.GameServices);
		}
		// Loading player progress is always chained after the metadata, so allAchievements is
		// filled before completed entries are flagged.
		GetPlayerAchievements ();
	}

	public override void CompleteAchievement ( string identifier, bool showBanner = true) {
		Custom.DebugLog ( "CompleteAchievement(" + identifier + ")" , Custom.DebugType.GameServices);

		// A progress of 100 marks the achievement complete; the callback only logs the result.
		Social.ReportProgress ( identifier, 100f, delegate(bool success) {
			Custom.DebugLog ( "OnAchievementCompleted ( " + success + " )" , Custom.DebugType.GameServices);
		});
	}

	public override void ShowCustomMsg (string title, string message, float duration)
	{
	}

	public override void AttachListeners() {

	}

	public override void DetachListeners() {
	}
}
