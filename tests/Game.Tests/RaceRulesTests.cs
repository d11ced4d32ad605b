// The race's rules: the recorder -> replayer round trip of the player's car, the LevelUIs panel
// switches a race rests on (counter, results per mode, time-up offer, pause, touch controls), and the
// waypoint route. Races are started as the garage's race button does (mode, game, LoadGame).
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RaceRulesTests
{
	static LevelManager StartRace(string mode, Action<GameManager> createGame)
	{
		TestGame.Boot();
		GameManager gm = GameManager.Instance;
		gm.CreateMode(GameData.Get<ModeObj>(mode).modeCore);
		createGame(gm);
		gm.LoadGame();
		EngineLoop.Frame();
		return LevelManager.Instance;
	}

	static bool On(GameObject go) => go.activeInHierarchy;

	static bool On(Component c) => c.gameObject.activeInHierarchy;

	// Where the test drives the car in frame j of the recording (no physics moves it here).
	static Vector3 Path(Vector3 start, int j) => start + new Vector3(0.3f * j, 0f, 0.01f * j * j);

	static void AssertAt(Vector3 expected, Transform car) =>
		Assert.True(Vector3.Distance(expected, car.position) < 1e-3f, $"car at {car.position}, expected {expected}");

	[Fact]
	public void TrainingRun_IsRecorded_AndItsReplayFollowsTheRecordingByTime_HoldsWhilePaused_FinishesOnce()
	{
		LevelManager level = StartRace("Mode_Training", gm => gm.CreateNewRegularGame(gm.FindTrackByName("Forest")));
		PlayerComponent player = level.player;
		Assert.True(On(level.counter) && On(level.ingamePanel) && !On(level.replayUI) && !On(level.gameOverPanel));
		Assert.Equal(LevelState.Initialize, level.levelState);

		// The countdown starts the race and the recording.
		for (int i = 0; i < 400 && !player.recorder.isRecording; i++)
			EngineLoop.Frame();
		Assert.Equal(LevelState.Started, level.levelState);
		Transform car = player.self.transform;
		Vector3 start = car.position;
		for (int j = 1; j <= 100; j++)
		{
			car.position = Path(start, j);
			player.self.GetComponent<Rigidbody>().velocity = new Vector3(15f, 0f, 0f);
			EngineLoop.Frame();
		}

		TestGame.Run("trigger enter FinishLine PlayerCar");
		Assert.True(On(level.gameOverPanel) && On(level.trainingResults) && !On(level.careerResults));
		int finished = 0;
		Delegates.OnReplayStateChanged += s => finished += s == ReplayState.PlaybackFinished ? 1 : 0;

		TestGame.Run("click ReplayButton");
		Assert.True(On(level.replayUI) && !On(level.ingamePanel) && On(level.counter) && !On(level.gameOverPanel));
		// The car's recorded poses (the unsimulated wheels never touch ground, so the car was also reset once).
		Func<int, Vector3> Recorded = j => player.replayer.replayData.snapshots[j].position;
		Assert.True(Vector3.Distance(Path(start, 50), Recorded(50)) < 1e-3f);
		TestGame.UntilPlayback();
		for (int k = 1; k <= 40; k++)
		{
			EngineLoop.Frame();
			AssertAt(Recorded(k), car);
		}

		TestGame.Run("click PauseReplayButton");
		Assert.Equal(ReplayState.Paused, player.replayer.state);
		AssertAt(Recorded(40), car);
		TestGame.Run("click PlayReplayButton");
		AssertAt(Recorded(40 + (int)Mathf.Round(Player.Settle / Time.fixedDeltaTime)), car);

		TestGame.Run("wait 3");
		AssertAt(Recorded(100), car);
		Assert.Equal(1, finished);
		Assert.Equal(LevelState.GameOver, level.levelState);
		Assert.True(On(level.gameOverPanel) && On(level.trainingResults) && !On(level.replayUI));
	}

	// A finish the moment the run starts has no lap time: no high score.
	[Fact]
	public void TrainingRun_FinishedBeforeAnyTimeIsRun_ShowsNoHighScore()
	{
		LevelManager level = StartRace("Mode_Training", gm => gm.CreateNewRegularGame(gm.FindTrackByName("Forest")));
		TestGame.UntilStarted();
		Assert.DoesNotContain("hiScore", TestGame.Run("trigger enter FinishLine PlayerCar", "wait 3", "show Results"));
	}

	[Fact]
	public void CareerRace_PauseShowsPauseUI_EachControlShowsItsTouchButtons_FinishShowsCareerResults()
	{
		LevelManager level = StartRace("Mode_Career", gm => gm.CreateCareerGame(gm.careerDB.m_seasons[0].careerEvents[0]));
		TestGame.Run("wait 6");
		Assert.Equal(LevelState.Started, level.levelState);

		TestGame.Run("click PauseButton");
		Assert.True(On(level.pauseUI));
		Assert.Equal(0f, Time.timeScale);
		float lapTime = level.stat.lapTimer;
		TestGame.Run("click OptionsButton");
		foreach (Control ctrl in Enum.GetValues(typeof(Control)))
		{
			TestGame.Run("click " + ctrl + "Control");
			bool autoGas = ctrl == Control.SemiAuto || ctrl == Control.TiltAuto;
			bool tilt = ctrl == Control.TiltAuto || ctrl == Control.TiltManual;
			Assert.Equal(!autoGas, On(level.gasButton));
			Assert.Equal(!tilt, On(level.steerLeftButton) && On(level.steerRightButton));
			Assert.True(On(level.brakeButton) && On(level.brakeButton2) && On(level.handbrakeButton), ctrl.ToString());
		}
		Assert.Equal(lapTime, level.stat.lapTimer);

		TestGame.Run("click CloseOptionsButton", "click ResumeButton", "click TapToPlayButton");
		Assert.False(On(level.pauseUI));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(level.stat.lapTimer > lapTime);

		TestGame.Run("trigger enter FinishLine PlayerCar");
		Assert.True(On(level.gameOverPanel) && On(level.careerResults) && !On(level.trainingResults) && !On(level.ingamePanel));
	}

	[Fact]
	public void ArenaTimeUp_OffersTheAd_ThenThePaidContinueWhenTheAdFails_WithTheFullTimeToDecide()
	{
		LevelManager level = StartRace("Mode_Arena", gm => gm.CreateNewRegularGame(gm.FindTrackByName("Forest")));
		// The level scene leaves LevelManager.waypoints empty and Arena does not cache them: without
		// them the player's WaypointProgressTracker throws each frame and the timer never runs.
		List<Transform> waypoints = new List<Transform>();
		foreach (Transform w in Player.Find("Waypoints").transform)
			waypoints.Add(w);
		level.waypoints = waypoints.ToArray();

		TestGame.Run("wait 37");
		Assert.Equal(LevelState.Timeout, level.levelState);
		Assert.True(level.timeUp && On(level.timeUpPanel) && On(level.watchAdButton) && !On(level.tryAgainPrice));

		// The video fails to show (AdManager reports it so): the offer turns to the paid continue,
		// and the try-again counter starts again (without that the run ends 13 s after time-up).
		TestGame.Run("wait 8");
		level.SwitchContinueToPayable();
		Assert.True(!On(level.watchAdButton) && On(level.tryAgainPrice));
		TestGame.Run("wait 8");
		Assert.Equal(LevelState.Timeout, level.levelState);

		int money = GameManager.Instance.finance.money;
		int price = level.CalculateContinuePrice().amount;
		TestGame.Run("click PayButton");
		Assert.Equal(money - price, GameManager.Instance.finance.money);
		Assert.True(!level.timeUp && !On(level.timeUpPanel) && On(level.counter));
	}

	[Fact]
	public void WaypointRoute_FollowsEachTrackersWaypoints_AndWrapsAtBothEnds()
	{
		EngineLoop.Reset();
		WaypointCircuit circuit = new GameObject("Waypoints").AddComponent<WaypointCircuit>();
		Transform[] w = new Transform[4];
		Vector3[] corners = { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 10) };
		for (int i = 0; i < 4; i++)
		{
			w[i] = new GameObject("Waypoint" + i).transform;
			w[i].position = corners[i];
		}
		WaypointProgressTracker a = new GameObject("CarA").AddComponent<WaypointProgressTracker>();
		WaypointProgressTracker b = new GameObject("CarB").AddComponent<WaypointProgressTracker>();
		// Closed lists, as WaypointProgressTracker.Set builds them from its start waypoint.
		circuit.CreatePath(a, new List<Transform> { w[0], w[1], w[2], w[3], w[0] });
		circuit.CreatePath(b, new List<Transform> { w[2], w[3], w[0], w[1], w[2] });

		Assert.Same(w[2], circuit.Waypoints(b)[0]);
		Assert.Equal(new Vector3(5, 0, 0), circuit.GetRoutePosition(a, 5f));
		Assert.Equal(new Vector3(5, 0, 10), circuit.GetRoutePosition(b, 5f));
		Assert.Equal(new Vector3(10, 0, 5), circuit.GetRoutePosition(a, 15f));
		Assert.Equal(new Vector3(5, 0, 0), circuit.GetRoutePosition(a, 45f));
		Assert.Equal(new Vector3(0, 0, 5), circuit.GetRoutePosition(a, -5f));

		WaypointCircuit.RoutePoint p = circuit.GetRoutePoint(a, 15f);
		Assert.Equal(new Vector3(10, 0, 5), p.position);
		Assert.True(Vector3.Distance(new Vector3(0, 0, 1), p.direction) < 1e-4f);
		Assert.True(Vector3.Distance(new Vector3(0, 0, -1), circuit.GetRoutePoint(a, -5f).direction) < 1e-4f);
		Assert.True(Vector3.Distance(new Vector3(1, 0, 0), circuit.GetRoutePoint(a, 40f).direction) < 1e-4f);
	}
}
