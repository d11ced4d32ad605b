// The race's jobs run from the start (arena run, drift scoring, HUD, race camera, signs, tunnels, wrong way
// and car reset, driving and AI, in-race achievements), then the rules they rest on. Nothing is simulated:
// the wheels never touch ground, so the game's own car reset fires every refreshTimeLimit, and a drift
// (the wheels' slip) is reported to the level as the controller's physics steps would.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RaceJobsTests
{
	static int Money => GameManager.Instance.finance.money;

	static string Text(string name) => Player.Find(name).GetComponent<UILabel>().text;

	// A fresh player gets the licence, picks the mode and the Forest track in the menu and races.
	static LevelManager Race(string mode, int wait = 6)
	{
		TestGame.Boot();
		TestGame.PassLicenceC();
		TestGame.Run("click BackButton", "click PlayButton", "click " + mode + "Mode", "click Forest", "click RaceButton", "wait " + wait);
		return LevelManager.Instance;
	}

	static LevelManager Career(int wait = 6)
	{
		TestGame.Boot();
		GameManager game = GameManager.Instance;
		game.CreateMode(GameData.Get<ModeObj>("Mode_Career").modeCore);
		game.CreateCareerGame(game.careerDB.m_seasons[0].careerEvents[0]);
		game.LoadGame();
		TestGame.Run("wait " + wait);
		return LevelManager.Instance;
	}

	static void Call(string method) => typeof(LevelManager).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(LevelManager.Instance, null);

	// The car drifts for this many physics steps, then the drift ends.
	static void Drift(int steps)
	{
		for (int i = 0; i < steps; i++)
			Call("Drifting");
		Call("DriftEnded");
	}

	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 120 && !done(); i++)
			TestGame.Run("wait 1");
		Assert.True(done());
	}

	[Fact]
	public void ArenaRun_TimeUpOffersTheAd_TheWatchedAdContinues_ThenTheRunEndsAndPaysTheCheckpoints()
	{
		LevelManager level = Race("Arena");
		int money = Money;
		TestGame.Run("trigger enter Checkpoint PlayerCar");
		Until(() => level.timeUp);
		Assert.True(level.watchAdButton.activeInHierarchy);

		TestGame.Run("click WatchAdButton");
		Assert.False(level.timeUp);
		Until(() => level.levelState == LevelState.Started);
		Assert.True(level.stat.countDownTimer > 5f);

		Until(() => level.levelState == LevelState.GameOver);
		Assert.Equal(money + 100 + 1000, Money);
	}

	[Fact]
	public void Checkpoint_CountsNothingBeforeTheStart_ThenAddsTimeAndMovesFarFromTheCar()
	{
		LevelManager level = Race("Arena", 2);
		float time = level.stat.countDownTimer;
		TestGame.Run("trigger enter Checkpoint PlayerCar");
		Assert.Equal(0, level.stat.totalCheckpoints);
		Assert.Equal(time, level.stat.countDownTimer);

		TestGame.Run("wait 4");
		Vector3 at = level.checkpointObj.position;
		time = level.stat.countDownTimer;
		TestGame.Run("trigger enter Checkpoint PlayerCar");
		Assert.Equal(1, level.stat.totalCheckpoints);
		Assert.True(level.stat.countDownTimer >= time + 5f - 1f);
		Assert.NotEqual(at, level.checkpointObj.position);
		Assert.True(Vector3.Distance(level.player.m_transform.position, level.checkpointObj.position) > 120f);
		Assert.Equal("1", Text("HUD/checkpoint"));
		Assert.Equal(level.countDownTimer.ToString("000"), Text("HUD/countDownTimer"));
	}

	[Fact]
	public void DriftScoring_ThePanelCountsTheDrift_ItsEndBanksThePoints_TheFinishPaysThem()
	{
		LevelManager level = Race("Training");
		for (int i = 0; i < 120; i++)
			Call("Drifting");
		Assert.Equal("120", Text("currentDriftPoints"));
		Call("DriftEnded");
		TestGame.Run("wait 1");
		Assert.Equal(120f, level.stat.drift);
		Assert.Equal("120HIT", Text("HUD/totalDrift"));

		TestGame.Run("trigger enter FinishLine PlayerCar");
		Assert.Equal(12, level.stat.driftMoney);
	}

	[Fact]
	public void DriftPrize_ByTheDriftsPoints_NoneBelowPerfect_PerfectExcellentOutstanding_TitledUntilTheNextDrift_NothingForACrash()
	{
		LevelManager level = Race("Training");
		RuntimeStat stat = level.stat;
		Drift(99);
		Assert.False(stat.wonDriftPrize);
		Drift(100);
		Assert.Equal(DriftPrizeType.Perfect, stat.driftPrizeType);
		Assert.Equal("PERFECT", Text("driftTitle"));
		Call("Drifting");
		Assert.Equal("DRIFT", Text("driftTitle"));
		Drift(199);
		Assert.Equal(DriftPrizeType.Excellent, stat.driftPrizeType);
		Assert.Equal("EXCELLENT", Text("driftTitle"));
		Drift(300);
		Assert.Equal(DriftPrizeType.Outstanding, stat.driftPrizeType);
		Assert.Equal("OUTSTANDING", Text("driftTitle"));
		Assert.Equal((1, 1, 1, 699f), (stat.perfects, stat.excellents, stat.outstandings, stat.drift));

		GameObject wall = new GameObject("Wall") { layer = Layers.offroad };
		level.player.self.SendMessage("OnCollisionEnter", new Collision { collider = wall.AddComponent<BoxCollider>() });
		Drift(300);
		Assert.Equal((1, 699f), (stat.outstandings, stat.drift));
		Assert.Equal("CRASH", Text("currentDriftPoints"));
	}

	[Fact]
	public void HUD_ShowsTheRunsTime_AndTheTracksCupTimes()
	{
		LevelManager level = Race("Training");
		Assert.Equal("00:40.000", Text("goldCupScore"));
		Assert.Equal("00:55.000", Text("silverCupScore"));
		Assert.Equal("01:10.000", Text("bronzeCupScore"));
		string time = Text("totalTime");
		TestGame.Run("wait 2");
		Assert.NotEqual(time, Text("totalTime"));
		Assert.Equal(Custom.Time2String(level.stat.lapTimer), Text("totalTime"));
	}

	[Fact]
	public void RaceCamera_TheCameraButtonMovesToTheDriversView_AndTheChoiceIsKept_TheReplaysButtonAlsoStepsThroughTheReplayCamera()
	{
		LevelManager level = Race("Training");
		string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
		TestGame.Run("click CameraButton");
		Assert.Equal(level.player.m_transform.Find("FrontViewPos").position, level.vehicleCameraController.transform.position);
		// The replay panel's camera button steps REPLAY > TPS > FPS > REPLAY without saving its choice.
		TestGame.Run("trigger enter FinishLine PlayerCar", "click ReplayButton");
		foreach (CamMode mode in new[] { CamMode.TPS, CamMode.FPS, CamMode.REPLAY })
		{
			TestGame.Run("click ReplayCameraButton");
			Assert.Equal(mode, Scenes.GetField<CamMode>(level.vehicleCameraController, "mode"));
		}
		TestGame.Boot(dir);
		Assert.Equal((int)CamMode.FPS, GameManager.Instance.options.currentCamInd);
	}

	[Fact]
	public void CameraMode_StepsTpsFpsAndWraps()
	{
		LevelManager level = Race("Training");
		VehicleCamera camera = level.vehicleCameraController;
		Assert.Equal(CamMode.FPS, camera.ChangeCamera());
		Assert.Equal(CamMode.TPS, camera.ChangeCamera());
	}

	// Past the last replay camera point, a late report and watching the replay again stay within
	// the points.
	[Fact]
	public void ReplayCamera_CutsAtEachPoint_AndAReplayWatchedAgainStartsAtTheFirst()
	{
		LevelManager level = Race("Training", 16);
		TestGame.Run("trigger enter FinishLine PlayerCar", "click ReplayButton", "wait 5");
		for (int i = 0; i < 3; i++)
			TestGame.Run("trigger enter ReplayPoint" + i + " PlayerCar");
		Assert.Equal(3, level.currentReplayPointInd);
		level.OnReplayTrigger();
		Until(() => level.levelState == LevelState.GameOver);

		TestGame.Run("wait 1", "click ReplayButton");
		Assert.Equal(0, level.currentReplayPointInd);
		Assert.True(level.replayUI.gameObject.activeInHierarchy);
	}

	// The signs' loop ends with the run.
	[Fact]
	public void Signs_ASignShowsItsTurnThenFades_AndNoneShowsInTheReplay()
	{
		LevelManager level = Race("Training", 10);
		UILabel sign = level.mediumLeft.GetComponent<UILabel>();
		TestGame.Run("trigger enter Sign0 PlayerCar");
		Assert.True(sign.alpha > 0.9f);
		TestGame.Run("wait 2");
		Assert.Equal(0f, sign.alpha);

		TestGame.Run("trigger enter FinishLine PlayerCar", "click ReplayButton", "wait 6", "trigger enter Sign1 PlayerCar");
		Assert.Equal(LevelState.Started, level.levelState);
		Assert.Null(level.mediumRight.GetComponent<TweenAlpha>());
	}

	[Fact]
	public void Tunnel_DimsTheSunWhileTheCarIsInside()
	{
		Race("Training");
		Light sun = Player.Find("Sun").GetComponent<Light>();
		TestGame.Run("trigger enter Tunnel PlayerCar");
		Assert.Equal(0.4f, sun.intensity, 3);
		TestGame.Run("trigger exit Tunnel PlayerCar");
		Assert.Equal(1f, sun.intensity, 3);
	}

	[Fact]
	public void WrongWay_DrivingAgainstTheRouteWarns_ThenTheCarIsPutBackOnTheRoute()
	{
		LevelManager level = Race("Training");
		Rigidbody body = level.player.m_rigidbody;
		Func<Vector3, Func<bool>, int> Drive = (velocity, done) =>
		{
			int frames = 0;
			for (; frames < 1000 && !done(); frames++)
			{
				body.velocity = velocity;
				EngineLoop.Frame();
			}
			return frames;
		};
		Assert.Equal(1000, Drive(new Vector3(0f, 0f, 10f), () => level.wrongWay.activeSelf));
		Assert.True(Drive(new Vector3(0f, 0f, -10f), () => level.wrongWay.activeSelf) < 1000);
		Assert.True(Drive(new Vector3(0f, 0f, -10f), () => !level.wrongWay.activeSelf) < 1000);
		Assert.Equal(level.waypoints[0].position, level.player.m_transform.position);
	}

	[Theory]
	[InlineData("Training")]
	[InlineData("Arena")]
	public void CarReset_WithoutGroundedWheels_TrainingToTheLatestWaypoint_ArenaAboveItsLastGroundedSpot(string mode)
	{
		LevelManager level = Race(mode);
		TestGame.Run("trigger enter Waypoint1 PlayerCar");
		Transform car = level.player.m_transform;
		car.position = new Vector3(40f, 5f, 40f);
		TestGame.Run("wait 2.5");
		Vector3 expected = mode == "Arena" ? level.player.spawnpoint.position + Vector3.up : level.waypoints[1].position;
		Assert.Equal(expected, car.position);
	}

	// Stuck slow against the off-road with the wheels down, the car and the AIs are put back once the limit has passed.
	[Fact]
	public void CarReset_StuckOffRoad_ThePlayerAndTheAIsArePutBackAfterTheLimit()
	{
		LevelManager level = Career();
		VehicleComponent[] cars = { level.player, level.ais[0], level.ais[1] };
		foreach (VehicleComponent car in cars)
		{
			// No physics grounds the wheels or reports the contact here: the grounded-wheel reset is held off.
			Scenes.Set(car, "wheelsOkTime", 1e6f);
			car.vehicleController.hasOffroadCollision = true;
			car.m_transform.position = new Vector3(40f, 0f, 40f);
		}
		TestGame.Run("wait 1");
		Assert.All(cars, car => Assert.Equal(new Vector3(40f, 0f, 40f), car.m_transform.position));
		TestGame.Run("wait 1.5");
		Assert.All(cars, car => Assert.Equal(level.waypoints[0].position, car.m_transform.position));
	}

	[Fact]
	public void Driving_LockedUntilTheStart_ThenInputsTurnIntoTorqueAndSteering_TheAIsDriveTowardTheirTargets()
	{
		LevelManager level = Career(2);
		WheelCollider[] wheels = level.player.self.GetComponentsInChildren<WheelCollider>();
		Assert.False(level.vehicleController.gasPressed);
		Assert.Equal(0f, wheels[2].motorTorque);

		TestGame.Run("wait 4");
		Assert.True(wheels[2].motorTorque > 0f);
		TestGame.Run("key LeftArrow down");
		Assert.True(wheels[0].steerAngle < 0f);
		TestGame.Run("key LeftArrow up", "key RightArrow down");
		Assert.True(wheels[0].steerAngle > 0f);
		TestGame.Run("axis Vertical -1");
		Assert.True(wheels[2].motorTorque < 0f);

		foreach (AIComponent ai in level.ais)
		{
			Assert.True(ai.vehicleController.gasPressed);
			float side = ai.m_transform.InverseTransformPoint(ai.waypointProgressTracker.target.position).x;
			Assert.Equal(Math.Sign(side), Math.Sign(ai.self.GetComponentInChildren<WheelCollider>().steerAngle));
		}
		// Ahead of the player (rank 3) an AI wants less than its top speed: driven at it, it brakes.
		for (int i = 0; i < 3; i++)
		{
			foreach (AIComponent ai in level.ais)
				ai.m_rigidbody.velocity = ai.m_transform.forward * ai.vehicleController.maxSpeed / 3.6f;
			EngineLoop.Frame();
		}
		Assert.All(level.ais, ai => Assert.True(ai.self.GetComponentInChildren<WheelCollider>().brakeTorque > 0f));
	}

	// The achievements are checked during and at the end of a run.
	[Fact]
	public void InRaceAchievement_DriftingPast500InAnArenaRunGrantsSideways_AndItIsKept()
	{
		Race("Arena");
		string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
		Drift(499);
		TestGame.Run("wait 1");
		Assert.DoesNotContain("ach_sideways", GameManager.Instance.userAchievements);
		Drift(1);
		TestGame.Run("wait 1");
		Assert.Contains("ach_sideways", GameManager.Instance.userAchievements);
		TestGame.Boot(dir);
		Assert.Contains("ach_sideways", GameManager.Instance.userAchievements);
	}

	[Fact]
	public void InRaceAchievement_WinningACareerRaceGrantsPodiumAtTheFinish()
	{
		LevelManager level = Career();
		TestGame.Run("trigger enter Waypoint1 PlayerCar", "trigger enter Waypoint2 PlayerCar");
		Assert.Equal(1f, level.stat.rank);
		Assert.DoesNotContain("ach_podium", GameManager.Instance.userAchievements);
		TestGame.Run("trigger enter FinishLine PlayerCar");
		Assert.Contains("ach_podium", GameManager.Instance.userAchievements);
	}
}
