// The career jobs (seasons and events to a race and back; the race: countdown, AIs, ranking, finish, cups,
// money, event saved), exit/reload/next with the interstitial, and the ads: config, interstitial, rewarded.
using System;
using UnityEngine;
using Xunit;

public class CareerJobsTests
{
	static GameManager Game => GameManager.Instance;

	static LevelManager Level => LevelManager.Instance;

	// A fresh profile with licence C (another job earns it), at the career's seasons.
	static string ToSeasons()
	{
		TestGame.PassLicenceC();
		return TestGame.Run("click ClaimButton", "click BackButton", "click PlayButton", "click CareerMode", "show Menu");
	}

	static void ToFirstCareerRace()
	{
		ToSeasons();
		TestGame.Run("click SeasonNode", "click EventNode", "click RaceButton");
	}

	static bool Shows(string screen, string name) => Array.Exists(screen.Split('\n'), l => l.Trim() == name);

	// After the countdown the player passes the next waypoint ahead of the AIs and crosses the line.
	static void FinishFirst() => TestGame.Run("wait 6", "trigger enter Waypoint1 PlayerCar", "trigger enter FinishLine PlayerCar");

	[Fact]
	public void CareerRace_RankedWithTheAIs_FirstWinsGoldAndIsPaidAndSaved_NextReopensTheSeasonsEvents()
	{
		string dir = TestGame.Boot();
		ToFirstCareerRace();
		int money = Game.finance.money;
		Assert.Equal(2, Level.ais.Count);
		Assert.Equal(LevelState.Initialize, Level.levelState);
		Assert.Contains("rank: 3", TestGame.Run("wait 6", "show HUD"));
		Assert.Equal(LevelState.Started, Level.levelState);
		Assert.Contains("rank: 1", TestGame.Run("trigger enter Waypoint1 PlayerCar", "show HUD"));

		string results = TestGame.Run("trigger enter FinishLine PlayerCar", "show CareerResults");
		Assert.True(Shows(results, "success") && !Shows(results, "failed"));
		Assert.True(Level.stat.WonGoldCup);
		Assert.Equal(money + 3000, Game.finance.money);

		string menu = TestGame.Run("click NextButton", "show Menu");
		Assert.Contains("EventsWindow", menu);
		Assert.True(Shows(menu, "eventSuccess") && !Shows(menu, "locked"));
		TestGame.Boot(dir);
		Assert.True(Game.seasons[0].careerEvents[0].completed);
	}

	// Height is not distance: on a hill just before the next waypoint, the player leads the AIs behind on flat ground.
	[Fact]
	public void CareerRank_ByTheDistanceToTheNextWaypoint_ACarOnAHillIsNotPutBack()
	{
		TestGame.Boot();
		ToFirstCareerRace();
		TestGame.Run("wait 6");
		Vector3 next = Level.waypoints[1].position;
		Level.player.m_transform.position = new Vector3(next.x, 20f, next.z - 5f);
		Level.ais[0].m_transform.position = new Vector3(next.x, 0f, next.z - 10f);
		Level.ais[1].m_transform.position = new Vector3(next.x, 0f, next.z - 15f);
		Assert.Contains("rank: 1", TestGame.Run("wait 0.1", "show HUD"));
	}

	[Fact]
	public void SeasonLockedUntilThePreviousIsDone_ItsLastEventsNextOpensTheSeasons()
	{
		TestGame.Boot();
		Game.CompleteEvent("s1", "s1e2");
		Assert.True(Shows(ToSeasons(), "locked"));
		TestGame.Run("click SeasonNode", "click EventNode", "click RaceButton");
		FinishFirst();
		string seasons = TestGame.Run("click NextButton", "show Menu");
		Assert.Contains("SeasonsWindow", seasons);
		Assert.DoesNotContain("EventsWindow", seasons);
		Assert.False(Shows(seasons, "locked"));
	}

	[Theory]
	[InlineData(1, CupType.Gold, true)]
	[InlineData(2, CupType.Silver, false)]
	[InlineData(3, CupType.Bronz, false)]
	[InlineData(4, null, false)]
	public void CareerCup_ByRank_OnlyFirstCompletesTheEvent(int rank, CupType? cup, bool completed)
	{
		LevelValues values = new LevelValues { missionType = MissionType.Classic };
		RuntimeStat stat = new RuntimeStat { missionType = MissionType.Classic, targetScore = values.GetTargetScore(), goldCupScore = 1, silverCupScore = 2, bronzeCupScore = 3, rank = rank, bestLapTime = 60f };
		Assert.Equal(completed, stat.CheckCompleted());
		stat.CheckCup();
		Assert.Equal(cup, stat.wonCup ? stat.cup : null);
	}

	[Fact]
	public void RestartThenExit_TheInterstitialShowsAtTheServersStep_ARepeatedRankPaysTheFlatMoney()
	{
		TestGame.Boot();
		int shown = 0;
		Delegates.OnAdWillDisplay += () => shown++;
		ToFirstCareerRace();
		FinishFirst();
		TestGame.Run("click RestartButton");
		Assert.Equal(0, shown);
		Assert.Equal(LevelState.Initialize, Level.levelState);

		int money = Game.finance.money;
		FinishFirst();
		Assert.Equal(money + 1000, Game.finance.money);
		string menu = TestGame.Run("click ExitButton", "show Menu");
		Assert.Equal(1, shown);
		Assert.Contains("MainScreen", menu);
	}

	[Fact]
	public void RewardedVideo_AtArenaTimeUp_WatchingItContinuesTheRunForFree()
	{
		TestGame.Boot();
		int shown = 0;
		Delegates.OnAdWillDisplay += () => shown++;
		ToSeasons();
		TestGame.Run("click BackButton", "click ArenaMode", "click Forest", "click RaceButton", "wait 37");
		Assert.Equal(LevelState.Timeout, Level.levelState);
		int money = Game.finance.money;
		TestGame.Run("click WatchAdButton");
		Assert.Equal(1, shown);
		Assert.False(Level.timeUp);
		Assert.True(Level.stat.countDownTimer > 20f);
		Assert.Equal(money, Game.finance.money);
	}

	[Fact]
	public void AdsOffline_NoCompanyConfigured_NoVideoIsOffered_AndEachCompanysCallFallsBack()
	{
		TestGame.Boot(); // starts the server stand-in, so the offline boot below stays offline
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		try
		{
			TestGame.Boot();
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", TestGame.ServerUrl);
		}
		Game.CreateMode(GameData.Get<ModeObj>("Mode_Arena").modeCore);
		Game.CreateNewRegularGame(Game.FindTrackByName("Forest"));
		Game.LoadGame();
		TestGame.Run("wait 37");
		Assert.Equal(LevelState.Timeout, Level.levelState);
		Assert.False(Level.watchAdButton.activeInHierarchy);

		AdManager ads = AdManager.Instance;
		ads.Admob_PrepareRewarded();
		Assert.False(ads.willShowRewardedVideo);
		Time.timeScale = 0f;
		ads.UnityAds_ShowRewardedAd();
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("An unexpected error ocurred.", TestGame.Show("TopMessage"));
		int runs = 0;
		ads.ShowInterstitial(() => runs++);
		ads.UnityAds_ShowInterstitial();
		Assert.Equal(1, runs);
	}
}
