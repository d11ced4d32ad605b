// A track or licence scene (one builder for every sceneName of data/): LevelManager with its LevelUIs
// panels, the race camera, the tagged objects LevelManager looks for (spawn points, waypoint circuit,
// arena checkpoint spots, signs, replay camera points, assist, licence manager with its courses), the
// finish, checkpoint, brake and tunnel triggers and the scene's effect managers. The buttons carry the
// calls a scene file would wire (exit, restart, next, replay, continue, ads, licence windows).
using System;
using UnityEngine;
using static Scenes;

public static partial class Scenes
{
	/// <summary>Waypoints of a track: a loop of this many points on a circle.</summary>
	public const int Waypoints = 8;

	public static void Level(string sceneName)
	{
		GameObject world = Obj("Track");
		GameObject ui = Obj("LevelUI");
		Add<UIPanel>(ui);

		// ---- the course ----
		GameObject circuit = Obj("Waypoints", world);
		circuit.tag = "WaypointCircuit";
		Add<WaypointCircuit>(circuit);
		for (int i = 0; i < Waypoints; i++)
		{
			GameObject wp = Obj("Waypoint" + i, circuit);
			float a = i * Mathf.PI * 2f / Waypoints;
			wp.transform.position = new Vector3((float)Math.Sin(a) * 150f, 0f, (float)Math.Cos(a) * 150f - 150f);
			Add<BoxCollider>(wp);
			Add<WaypointTrigger>(wp);
		}
		GameObject spawns = Obj("Spawnpoints", world);
		for (int i = 0; i < 4; i++)
		{
			GameObject spawn = Obj("Spawn" + i, spawns);
			spawn.tag = "Respawn";
			spawn.transform.position = new Vector3(i % 2 == 0 ? -3f : 3f, 0.5f, -8f * (i / 2));
		}
		GameObject finish = Obj("FinishLine", world);
		finish.tag = "Finish";
		Add<BoxCollider>(finish);
		Add<FinishTrigger>(finish);
		Add<BoxCollider>(Obj("BrakeZone", world));
		Add<BrakeTrigger>(world.transform.Find("BrakeZone").gameObject);

		GameObject spots = Obj("CheckpointSpots", world);
		spots.tag = "ArenaCheckSpawnpointsParent";
		for (int i = 0; i < 4; i++)
			Obj("Spot" + i, spots).transform.position = new Vector3(i % 2 == 0 ? -200f : 200f, 0f, i < 2 ? 200f : -200f);
		GameObject checkpoint = Obj("Checkpoint", world, false);
		Add<BoxCollider>(checkpoint);
		Add<CheckpointTrigger>(checkpoint);

		GameObject signs = Obj("Signs", world);
		signs.tag = "Signs";
		string[] signTypes = Enum.GetNames(typeof(SignType));
		for (int i = 0; i < 2; i++)
		{
			GameObject sign = Obj("Sign" + i, signs);
			sign.transform.position = circuit.transform.GetChild(2 + i * 4).position;
			Add<BoxCollider>(sign);
			SignTrigger trigger = Add<SignTrigger>(sign);
			trigger.ind = 2 + i * 4;
			Set(trigger, "sign", Enum.Parse(typeof(SignType), signTypes[i == 0 ? 1 : 4]));
		}
		GameObject replayPoints = Obj("ReplayPoints", world);
		replayPoints.tag = "ReplayPositionsParent";
		for (int i = 0; i < 3; i++)
		{
			GameObject point = Obj("ReplayPoint" + i, replayPoints);
			point.transform.position = circuit.transform.GetChild(i * 3).position + Vector3.up * 4f;
			Add<BoxCollider>(point);
			Add<ReplayCameraPoint>(point);
		}
		Obj("Assist", world).tag = "Assist";
		TunelSetter tunnelLight = Add<TunelSetter>(Obj("Sun", world));
		Set(tunnelLight, "sceneLight", Add<Light>(tunnelLight.gameObject));
		GameObject tunnel = Obj("Tunnel", tunnelLight.gameObject);
		Add<BoxCollider>(tunnel);
		Add<TunelTrigger>(tunnel);
		Set(Add<QualityManager>(Obj("Quality", world)), "sceneLight", tunnelLight.GetComponent<Light>());
		Add<GroundMaterialManager>(Obj("GroundMaterials", world));
		Add<LevelFX>(Obj("LevelFX", world));

		foreach (LicenseObj license in GameData.settings.assets.licenseDB.licenseObjs)
			if (license.license.sceneName == sceneName)
				LicenseCourses(world, license);

		// ---- the race camera ----
		GameObject rig = Obj("CameraRig", world);
		Add<VehicleCamera>(rig);
		Add<PivotVibration>(Obj("Pivot", rig));
		GameObject cam = Obj("MainCamera", rig.transform.GetChild(0).gameObject);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<AmplifyColorEffect>(cam);
		Add<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>(cam);
		Add<SetCameraOptions>(cam);

		// ---- the level and its panels ----
		GameObject lm = Obj("LevelManager", world);
		LevelManager level = lm.AddComponent<LevelManager>();
		GameObject cup = Obj("Cup", world);
		Add<Cup3D>(cup);
		Add<MeshRenderer>(Obj("CupMesh", cup)).sharedMaterial = new Material(Shader.Find("Standard"));
		Set(level, "cupObj", cup);
		Set(level, "checkpointFirstPos", spots.transform.GetChild(0));
		level.checkpointObj = checkpoint.transform;
		level.waypoints = new Transform[Waypoints];
		for (int i = 0; i < Waypoints; i++)
			level.waypoints[i] = circuit.transform.GetChild(i);
		Set(level, "sunshine", tunnelLight.gameObject);

		GameObject inGame = Obj("InGame", ui);
		level.ingamePanel = inGame;
		GameObject hud = Obj("HUD", inGame);
		GameObject totalDrift = Label("totalDrift", hud).gameObject;
		Add<ScaleTweener>(totalDrift);
		Add<ColorTweener>(totalDrift);
		Add<HUDText>(hud);
		Add<SpeedMeterUI>(Obj("Speedometer", inGame));
		level.driftUI = Add<DriftPanelUI>(Add<UIWidget>(Obj("DriftPanel", inGame)).gameObject);
		Button("PauseButton", inGame, () => LevelManager.Instance.PauseButton(), "PAUSE");
		Button("CameraButton", inGame, () => GameObject.FindGameObjectWithTag("MainCamera").GetComponentInParent<VehicleCamera>().SendMessage("ChangeCamera", true), "CAMERA");
		level.wrongWay = Label("WrongWay", inGame, "WRONG WAY").gameObject;
		string[] signNames = { "easyLeft", "mediumLeft", "hardLeft", "easyRight", "mediumRight", "hardRight" };
		for (int i = 0; i < signNames.Length; i++)
		{
			UILabel sign = Label(signTypes[i] + "Sign", inGame, signTypes[i]);
			sign.alpha = 0f;
			Set(level, signNames[i], sign.gameObject);
		}
		level.gasButton = Button("GasButton", inGame, null).gameObject;
		level.brakeButton = Button("BrakeButton", inGame, null).gameObject;
		level.brakeButton2 = Button("ReverseButton", inGame, null).gameObject;
		level.handbrakeButton = Button("HandbrakeButton", inGame, null).gameObject;
		level.steerLeftButton = Button("SteerLeftButton", inGame, null).gameObject;
		level.steerRightButton = Button("SteerRightButton", inGame, null).gameObject;

		GameObject arenaHud = Obj("ArenaHUD", ui);
		level.arenaHUD = arenaHud;
		Add<ArenaRadar>(Obj("Radar", arenaHud));

		GameObject counter = Obj("Counter", ui, false);
		level.counter = Add<CounterUI>(counter);
		Set(level.counter, "lights", new[] { Label("Light3", counter, "3").gameObject, Label("Light2", counter, "2").gameObject, Label("Light1", counter, "1").gameObject });

		GameObject replay = Obj("ReplayUI", ui, false);
		Add<UILabel>(replay);
		level.replayUI = Add<ReplayStateUI>(replay);
		Set(level.replayUI, "pauseReplayButton", Button("PauseReplayButton", replay, () => LevelManager.Instance.PauseReplayButton(), "PAUSE").gameObject);
		Set(level.replayUI, "playReplayButton", Button("PlayReplayButton", replay, () => LevelManager.Instance.UnpauseReplayButton(), "PLAY").gameObject);
		Button("ExitReplayButton", replay, () => LevelManager.Instance.ExitReplayButton(), "EXIT REPLAY");
		Button("ReplayCameraButton", replay, () => LevelManager.Instance.vehicleCameraController.ChangeCamera(), "CAMERA");

		GameObject pause = Obj("Pause", ui, false);
		level.pauseUI = Add<OnPauseUI>(pause);
		MenuTree pauseMenu = Window("PauseMenu", pause, "PAUSED");
		Set(level.pauseUI, "pausePanel", pauseMenu.gameObject);
		GameObject tapToPlay = Obj("TapToPlay", pause, false);
		Set(level.pauseUI, "tapToPlayPanel", tapToPlay);
		Button("ResumeButton", pauseMenu.gameObject, () => tapToPlay.SetActive(true), "RESUME");
		Button("TapToPlayButton", tapToPlay, () => LevelManager.Instance.pauseUI.TapToPlayClicked(), "TAP TO PLAY");
		Button("ExitButton", pauseMenu.gameObject, () => LevelManager.Instance.ExitButton(), "EXIT");
		Button("RestartButton", pauseMenu.gameObject, () => LevelManager.Instance.ReloadButton(), "RESTART");
		GameObject pauseOptions = Obj("PauseOptions", pause, false);
		Set(level.pauseUI, "optionsPanel", pauseOptions);
		Button("OptionsButton", pauseMenu.gameObject, () => pauseOptions.SetActive(true), "OPTIONS");
		GamePlayWindow controls = Add<GamePlayWindow>(pauseOptions);
		GameObject controlsWindow = Obj("Controls", pauseOptions);
		Set(controls, "controlsWindow", controlsWindow);
		foreach (Control ctrl in Enum.GetValues(typeof(Control)))
		{
			GameObject go = Clickable(ctrl + "Control", controlsWindow, ctrl.ToString());
			Add<UIButton>(go);
			Set(Add<SelectCtrlButton>(go), "control", ctrl);
		}
		Button("GamepadSettingsButton", controlsWindow, controls.OpenGamepadSettings, "GAMEPAD");
		GameObject gamepad = Obj("Gamepad", pauseOptions);
		Set(controls, "gamepadWindow", gamepad);
		Add<GamepadButtonSetup>(Clickable("GamepadButton", gamepad, "SET BUTTON"));
		Button("ControlsBackButton", gamepad, controls.GoBack, "BACK");
		Button("CloseOptionsButton", pauseOptions, () => pauseOptions.SetActive(false), "CLOSE");

		GameObject timeUp = Obj("TimeUp", ui, false);
		level.timeUpPanel = timeUp;
		Label("Title", timeUp, "TIME UP");
		level.watchAdButton = Button("WatchAdButton", timeUp, () => AdManager.Instance.ShowRewardedAd(), "WATCH AD TO CONTINUE").gameObject;
		level.tryAgainCounter = Add<TryAgainCounter>(Label("TryAgainCounter", timeUp).gameObject);
		GameObject price = Obj("TryAgainPrice", timeUp);
		level.tryAgainPrice = Add<TryAgainPriceUI>(price);
		Button("PayButton", price, () => LevelManager.Instance.PurchaseContinue(), "CONTINUE");

		GameObject gameOver = Obj("GameOver", ui, false);
		level.gameOverPanel = gameOver;
		level.trainingResults = Add<TrainingResultsUI>(Obj("Results", gameOver, false));
		UILabel score = Label("Score", level.trainingResults.gameObject);
		Add<PositionTweener>(score.gameObject);
		Set(level.trainingResults, "scoreLabel", score);
		level.careerResults = Add<CareerResultsDetailUI>(Obj("CareerResults", gameOver, false));
		Set(level.trainingResults, "replayButton", Button("ReplayButton", gameOver, () => LevelManager.Instance.WatchReplayButton(), "REPLAY").gameObject);
		Button("NextButton", level.careerResults.gameObject, () => LevelManager.Instance.CareerNextButton(), "NEXT");
		Button("ExitButton", gameOver, () => LevelManager.Instance.ExitButton(), "EXIT");
		Button("RestartButton", gameOver, () => LevelManager.Instance.ReloadButton(), "RESTART");

		level.licenseUIManager = LicenseWindows(ui);

		GameObject top = Obj("TopMessage", ui);
		TopMsgUI topMsg = Add<TopMsgUI>(top);
		GameObject topPanel = Obj("Panel", top, false);
		Set(topMsg, "panel", topPanel);
		Set(topMsg, "titleLabel", Label("Title", topPanel));
		Set(topMsg, "msgLabel", Label("Message", topPanel));

		Fill(world, ui);
	}

	// The licence's manager in its scene: one course object per course, each with its start and finish.
	static void LicenseCourses(GameObject world, LicenseObj license)
	{
		GameObject go = Obj("LicenseManager", world);
		go.tag = "LicenseManager";
		LicenseManager manager = Add<LicenseManager>(go);
		Set(manager, "licenseObj", license);
		for (int i = 0; i < license.license.courses.Count; i++)
		{
			GameObject course = Obj("Course" + (i + 1), go);
			LicenseCourseObj courseObj = Add<LicenseCourseObj>(course);
			GameObject start = Obj("Start", course);
			start.transform.position = world.transform.Find("Waypoints").GetChild(i * 2).position + Vector3.up * 0.5f;
			courseObj.playerSpawnpoint = start.transform;
			// The course's AIs start at the points under the player's start.
			for (int j = 1; j <= 2; j++)
				Obj("AISpawn" + j, start).transform.localPosition = new Vector3(j % 2 == 0 ? -4f : 4f, 0f, -8f * ((j + 1) / 2));
			courseObj.startWaypointIndex = i * 2;
			Set(courseObj, "finishTrigger", world.transform.Find("FinishLine"));
		}
	}

	// The licence windows: course detail (go, demo, course list), course result (next), licence
	// finished (back to the course detail; the card of a licence with a bonus car opens it) and the bonus car.
	static LicenseUIManager LicenseWindows(GameObject ui)
	{
		GameObject go = Obj("LicenseUI", ui, false);
		LicenseUIManager manager = Add<LicenseUIManager>(go);

		MenuTree detail = Window("CourseDetail", go);
		detail.gameObject.SetActive(true);
		LicenseCourseDetailWindow detailWindow = Add<LicenseCourseDetailWindow>(detail.gameObject);
		Set(detailWindow, "courseButtonPrefab", Prefabs.CourseButton);
		Add<UIGrid>(Obj("Courses", detail.gameObject));
		Button("GoButton", detail.gameObject, detailWindow.GoButtonClicked, "GO");
		Button("DemoButton", detail.gameObject, detailWindow.DemoButtonClicked, "DEMO");
		Button("ExitButton", detail.gameObject, () => LevelManager.Instance.ExitButton(), "EXIT");
		Set(manager, "detailWindow", detailWindow);

		// A passed course goes on to the next; a failed or crashed one is tried again (the scene reloads).
		MenuTree result = Window("CourseResult", go);
		LicenseCourseResultWindow resultWindow = Add<LicenseCourseResultWindow>(result.gameObject);
		Set(manager, "resultWindow", resultWindow);
		GameObject success = Obj("success", result.gameObject), failed = Obj("failed", result.gameObject);
		Set(resultWindow, "scoreSuccess", Label("scoreSuccess", success));
		Set(resultWindow, "scoreFailed", Label("scoreFailed", failed));
		Button("NextButton", success, manager.NextButtonClicked, "NEXT");
		Button("RetryButton", failed, () => LevelManager.Instance.ReloadButton(), "TRY AGAIN");
		Button("RetryButton", Obj("crashed", result.gameObject), () => LevelManager.Instance.ReloadButton(), "TRY AGAIN");

		MenuTree finished = Window("LicenseFinished", go);
		LicenseFinishedWindow finishedWindow = Add<LicenseFinishedWindow>(finished.gameObject);
		Button("BackButton", finished.gameObject, finishedWindow.BackButtonClicked, "BACK");
		Type card = typeof(LicenseFinishedWindow).GetNestedType("LicenseCard", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
		var cards = GameData.settings.assets.licenseDB.licenseObjs;
		Array cardArray = Array.CreateInstance(card, cards.Count);
		for (int i = 0; i < cards.Count; i++)
		{
			object c = Activator.CreateInstance(card, true);
			Set(c, "licenseName", cards[i].license.licenseName);
			GameObject licenseCard = Label("Card" + cards[i].license.licenseName, finished.gameObject, "LICENSE " + cards[i].license.licenseName).gameObject;
			if (cards[i].license.bonusVehicle != null)
				Button("BonusCarButton", licenseCard, manager.OpenLicenseBonus, "BONUS CAR");
			Set(c, "licenseCard", licenseCard);
			cardArray.SetValue(c, i);
		}
		Set(finishedWindow, "licenseCards", cardArray);
		Set(manager, "licenseFinishedWindow", finishedWindow);

		MenuTree bonus = Window("LicenseBonus", go);
		Set(manager, "licenseBonusWindow", Add<LicenseBonusWindow>(bonus.gameObject));
		Button("CloseButton", bonus.gameObject, finishedWindow.BackButtonClicked, "OK");
		return manager;
	}
}
