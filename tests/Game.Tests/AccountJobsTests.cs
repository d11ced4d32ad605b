// The account jobs run from the start as a player would: game-services and server login/logout,
// leaderboards and score sync, achievements and their sync, cloud upload/download with the summary;
// then the rules they rest on.
using System;
using System.Linq;
using System.Net;
using System.Text;
using GooglePlayGames;
using Xunit;

public class AccountJobsTests
{
	static GameManager Game => GameManager.Instance;

	static int Money
	{
		get => Game.finance.money;
		set => Game.UpdateMoney(value, PriceType.Money, Operation.Equal);
	}

	// The player's best on a board as the game-services stand-in holds it (0: none).
	static long ServiceScore(string board)
	{
		long best = 0;
		PlayGamesPlatform.Instance.LoadScores(board, s => best = s.Length > 0 ? s[0].value : 0);
		return best;
	}

	static void LogIn() => TestGame.Run("click BackButton", "click ProfileButton", "click LoginButton");

	// Uploads this device's progress from the cloud window (UserInfo: logged in; GuestInfo: not).
	static void Upload(string cloudButton) => TestGame.Run("click " + cloudButton, "click UploadButton", "click YesButton", "wait 1");

	[Fact]
	public void Profile_LoginShowsTheAccount_LogoutSignsOutOfGameServices_TheServerAccountStays()
	{
		TestGame.Boot();
		string guest = TestGame.Run("click BackButton", "click ProfileButton", "show ProfileWindow");
		Assert.Contains("Username: " + Game.profile.display_name, guest);
		Assert.Contains("LoginButton", guest);

		string user = TestGame.Run("click LoginButton", "show ProfileWindow");
		Assert.Contains("LogoutButton", user);
		Assert.DoesNotContain("GuestInfo", user);
		long clientId = Game.profile.client_id;
		Assert.NotEqual(0, clientId);
		Assert.Equal("player1", Game.profile.gs_id);

		TestGame.Run("click LogoutButton");
		Assert.False(Game.IsGsLoggedIn());
		Assert.Equal(clientId, Game.profile.client_id);
	}

	// Another account signing in on this device is that account, not the one saved before: the device's profile refuses it.
	[Fact]
	public void Login_AnotherAccountOnThisDevice_IsThatAccount_AndRefused()
	{
		TestGame.Boot();
		LogIn();
		TestGame.Run("click LogoutButton", "wait 1", "click BackButton", "click OptionsButton");
		Environment.SetEnvironmentVariable("GPG_PLAYER_ID", "player2");
		try
		{
			TestGame.Run("click GameServicesSwitch", "wait 1");
		}
		finally
		{
			Environment.SetEnvironmentVariable("GPG_PLAYER_ID", null);
		}
		Assert.Equal("player2", Game.gameServices.profile.playerId);
		Assert.Contains("You must login as Player", TestGame.Show("TopMessage"));
	}

	[Fact]
	public void Leaderboards_LogInAndShowTheTracksBoards_ATrainingTimeIsSubmittedAndShown()
	{
		TestGame.Boot();
		for (int course = 0; course < 2; course++)
			Game.LicenseCoursePassed(VehicleClass.C, course, 10f, CupType.Gold, true);
		TestGame.Run("click BackButton", "click LeaderboardsButton");
		Assert.True(Game.IsGsLoggedIn());
		Assert.Contains("title: Forest Ring", TestGame.Run("click TimeTrialBoards", "show LeaderboardsWindow"));
		Assert.Contains("ShowLeaderboardUI lb_forest_time", TestGame.Run("click LeaderboardNode"));

		TestGame.Run("click BackButton", "click PlayButton", "click TrainingMode", "click Forest", "click RaceButton", "wait 6",
			"trigger enter FinishLine PlayerCar", "click ExitButton", "wait 2");
		float best = Game.statics.GetBestTime(null, "Forest");
		Assert.True(best > 0);
		Assert.Equal(Custom.Time2Long(best), ServiceScore("lb_forest_time"));
		Assert.Contains("score: " + Custom.Time2String(best), TestGame.Run("click BackButton", "click LeaderboardsButton", "click TimeTrialBoards", "show LeaderboardsWindow"));
	}

	[Fact]
	public void Achievements_AnEarnedOneIsSentToGameServices_AndListedAsDoneAfterARestart()
	{
		string dir = TestGame.Boot();
		LogIn();
		// As LevelManager's game-over check does for a won career race.
		Game.CompleteAchievement(Game.achievements.Single(a => a.androidId == "ach_podium"));
		bool sent = false;
		PlayGamesPlatform.Instance.LoadAchievements(a => sent = a.Any(x => x.id == "ach_podium" && x.completed));
		Assert.True(sent);

		TestGame.Boot(dir);
		string list = TestGame.Run("click BackButton", "click AchievementsButton", "show AchievementsWindow");
		Assert.Contains("title: Podium\n        description: Win a career race.\n        completedIcon", list);
		Assert.Contains("title: Sideways\n        description: Score 500 drift points in one drift run.\n        lockedIcon", list);
	}

	// Achievement sync at login: one earned while signed out is sent, one completed on game services is added.
	[Fact]
	public void AchievementSync_AtLogin_SendsTheOneEarnedSignedOut_AndAddsTheOneDoneOnGameServices()
	{
		TestGame.Boot();
		Game.CompleteAchievement(Game.achievements.Single(a => a.androidId == "ach_podium"));
		PlayGamesPlatform.Instance.Authenticate(null);
		PlayGamesPlatform.Instance.ReportProgress("ach_sideways", 100, null);
		PlayGamesPlatform.Instance.SignOut();

		LogIn();
		bool sent = false;
		PlayGamesPlatform.Instance.LoadAchievements(a => sent = a.Any(x => x.id == "ach_podium" && x.completed));
		Assert.True(sent);
		Assert.Contains("ach_sideways", Game.userAchievements);
	}

	[Fact]
	public void Cloud_UploadThenDownloadOnAnotherDevice_ShowsTheSummaryAndRestoresTheProgress()
	{
		TestGame.Boot();
		Money = 12345;
		LogIn();
		Upload("CloudButton");
		Assert.Contains("Account data uploaded.", TestGame.Show("TopMessage"));

		string other = TestGame.Boot();
		string summary = TestGame.Run("click BackButton", "click ProfileButton", "click GuestCloudButton", "click RecoverButton", "show RemoteProgress");
		Assert.Contains("coins: 12,345", summary);
		TestGame.Run("click ConfirmDownloadButton", "click YesButton");
		Assert.Equal(12345, Money);
		TestGame.Boot(other);
		Assert.Equal(12345, Money);
	}

	// Leaderboard sync at login: the service's better score is taken locally, the local better one submitted.
	[Theory]
	[InlineData(ScoreType.TimeTrial, 70000, 72.5f, 70f, 70000)]
	[InlineData(ScoreType.Drift, 500, 800f, 800f, 800)]
	public void ScoreSync_KeepsTheBetterOfServiceAndLocal(ScoreType type, long service, float local, float localAfter, long serviceAfter)
	{
		TestGame.Boot();
		string board = Game.FindTrackByName("Forest").leaderboards.Single(l => l.scoreType == type).leaderboardId;
		PlayGamesPlatform.Instance.Authenticate(null);
		PlayGamesPlatform.Instance.ReportScore(service, board, null);
		PlayGamesPlatform.Instance.SignOut();
		Game.UpdateStatics(null, "Forest", type == ScoreType.Drift ? new RuntimeStat { drift = local } : new RuntimeStat { bestLapTime = local });

		LogIn();
		Assert.Equal(localAfter, Game.statics.GetBestScore(type, "Forest"));
		Assert.Equal(serviceAfter, ServiceScore(board));
	}

	[Fact]
	public void CloudSync_WhenNotLoggedIn_LogsInFirst_ThenUploadsOrDownloads()
	{
		TestGame.Boot();
		Money = 4321;
		TestGame.Run("click BackButton", "click ProfileButton");
		Upload("GuestCloudButton");
		Assert.Contains("Account data uploaded.", TestGame.Show("TopMessage"));

		TestGame.Boot();
		TestGame.Run("click BackButton", "click ProfileButton", "click GuestCloudButton");
		// The recover panel's confirm, reached here without a login.
		Player.Find("SyncWindow").GetComponent<SYNCWindow>().StartRecover();
		TestGame.Run("click YesButton", "wait 1");
		Assert.Equal(4321, Money);
	}

	[Fact]
	public void ServerLogin_AfterAReplyThatIsNotJson_CanBeTriedAgain()
	{
		TestGame.Boot();
		TestGame.WithServer(request => Encoding.UTF8.GetBytes("<html>Bad gateway</html>"), LogIn);
		Assert.Equal(0, Game.profile.client_id);
		TestGame.Run("click LoginButton");
		Assert.NotEqual(0, Game.profile.client_id);
	}

	[Fact]
	public void LeaderboardWithoutAnId_GoesBackToTheModes()
	{
		TestGame.Boot();
		Game.FindTrackByName("Forest").leaderboards.Insert(0, new Leaderboard(ScoreType.Drift));
		TestGame.Run("click BackButton", "click LeaderboardsButton", "click DriftBoards");
		Assert.DoesNotContain("ShowLeaderboardUI", TestGame.Run("click LeaderboardNode"));
		Assert.Contains("DriftBoards", TestGame.Show("LeaderboardsWindow"));
	}

	[Fact]
	public void UsedFreeOffer_StaysUsedAfterARestart()
	{
		string dir = TestGame.Boot();
		TestGame.Run("click ClaimButton", "click BackButton", "click FreeCoinsButton", "click LikeOffer", "wait 1");
		TestGame.Boot(dir);
		string store = TestGame.Run("click BackButton", "click FreeCoinsButton", "show StoreWindow");
		Assert.Contains("FollowOffer", store);
		Assert.DoesNotContain("LikeOffer", store);
	}
}
