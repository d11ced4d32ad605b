// The garage and options jobs run from the start as a player would (spin, paint, upgrade, graphics,
// sound, controls, camera FX and assists), and the intro's fade.
using FMOD.Studio;
using UnityEngine;
using Xunit;

public class OptionsJobsTests
{
	static GameManager Game => GameManager.Instance;

	// The first licence opens the training tracks; its Forest track opens the garage.
	static void ToGarage()
	{
		TestGame.PassLicenceC();
		TestGame.Run("click BackButton", "click PlayButton", "click TrainingMode", "click TrainingTracks/Forest");
	}

	static Material Paint(string car) => Player.Find(car + "/Kasa/kasa").GetComponent<MeshRenderer>().sharedMaterial;

	static AudioSource Sound(string name) => Player.Find("Audio/" + name).GetComponent<AudioSource>();

	[Fact]
	public void Garage_BackHidesIt_ADragSpinsTheCarOrTiltsTheCamera_TheSavedPaintIsShown()
	{
		string dir = TestGame.Boot();
		ToGarage();
		// BACK leaves the garage with its car and upgrade button; the track opens it again.
		string tracks = TestGame.Run("click BackButton", "show");
		Assert.Contains("TrainingTracks", tracks);
		Assert.DoesNotContain("GarageCar", tracks);
		Assert.DoesNotContain("UpgradeButton", tracks);
		Assert.Contains("UpgradeButton", TestGame.Run("click TrainingTracks/Forest", "show Garage"));
		Vehicle hatch = Game.GetUserCurrentVehicleDetails();
		Assert.Same(hatch.defaultMaterial, Paint("GarageCar"));
		Assert.Equal(hatch.FindColor("hatch_red").color, hatch.defaultMaterial.color);

		Transform car = Player.Find("Turntable").transform, cam = Player.Find("GarageCamera").transform;
		TestGame.Run("drag SpinArea 60 0", "wait 2");
		float turned = car.eulerAngles.y;
		Assert.InRange(turned, 270f, 355f);
		Assert.Equal(0f, cam.eulerAngles.x, 3);
		TestGame.Run("drag SpinArea 0 -10", "wait 2");
		Assert.Equal(turned, car.eulerAngles.y, 3);
		Assert.InRange(cam.eulerAngles.x, 5f, 80f);
		Assert.Equal(SpinGarage.Instance.distance, Vector3.Distance(cam.position, Player.Find("lookAtTarget").transform.position), 3);

		UserVehicle mine = Game.GetUserCurrentVehicle();
		mine.stickers.Add("hatch_stripes");
		mine.currentPaintStyle = VehiclePaintStyle.Sticker;
		mine.currentStyleId = "hatch_stripes";
		Game.SaveLocalVehicleInventory();
		TestGame.Boot(dir);
		ToGarage();
		Assert.Same(Game.GetUserCurrentVehicleDetails().FindStyle("hatch_stripes").mat, Paint("GarageCar"));
	}

	[Fact]
	public void GarageUpgrade_EachChargesThePriceShown_ARefusalOpensTheStore_TheLastDisablesTheButton_Saved()
	{
		string dir = TestGame.Boot();
		Game.UpdateMoney(13999, PriceType.Money, Operation.Equal);
		ToGarage();
		string garage = TestGame.Run("click UpgradeButton", "show Garage");
		Assert.Equal(8999, Game.finance.money);
		Assert.Contains("priceLabel: 9,000", garage);
		Assert.Contains("fxUpgrade", garage);

		Assert.Contains("StoreWindow", TestGame.Run("click UpgradeButton", "show Menu"));
		Assert.Equal(8999, Game.finance.money);
		Assert.Equal(0, Game.GetUserVehicleLastUpgradeInd("Hatch"));

		Game.UpdateMoney(1);
		TestGame.Run("click BackButton", "click UpgradeButton");
		Assert.Equal(0, Game.finance.money);
		Assert.Equal(1, Game.GetUserVehicleLastUpgradeInd("Hatch"));
		Assert.False(Player.Find("UpgradeButton").GetComponent<UIButton>().isEnabled);
		TestGame.Boot(dir);
		Assert.Equal(0, Game.finance.money);
		Assert.Equal(1, Game.GetUserVehicleLastUpgradeInd("Hatch"));
	}

	[Fact]
	public void Graphics_LowQualityPaintsTheRaceCarLow_LowResolutionShrinksTheScreen_BothSaved()
	{
		string dir = TestGame.Boot();
		string options = TestGame.Run("click BackButton", "click OptionsButton", "click QualityDown", "click ResolutionDown", "show OptionsWindow");
		Assert.Contains("Quality: LOW", options);
		Assert.Contains("Resolution: LOW", options);
		Assert.Equal(1440, Screen.width);
		Assert.Equal(810, Screen.height);
		ToGarage();
		TestGame.Run("click RaceButton", "wait 1");
		Assert.Same(Game.GetUserCurrentVehicleDetails().lowMaterial, Paint("PlayerCar"));

		// A new start finds the device's full screen and shrinks it again.
		Screen.SetResolution(1920, 1080, true);
		TestGame.Boot(dir);
		Assert.Equal(1440, Screen.width);
		Assert.Contains("Resolution: LOW", TestGame.Run("click BackButton", "click OptionsButton", "show OptionsWindow"));
		TestGame.Run("click ResolutionUp");
		Assert.Equal(1920, Screen.width);
	}

	[Fact]
	public void Sound_VolumeAndMusicSwitchReachTheMenuAndRaceMusicAndTheEngine_AndAreSaved()
	{
		string dir = TestGame.Boot();
		AudioSource music = Sound("menuSoundtrack");
		Assert.True(music.isPlaying);
		Assert.Equal(0.6f, music.volume, 3);
		TestGame.Run("click BackButton", "click OptionsButton", "slide VolumeSlider 0.3", "click MusicSwitch", "click UISoundSwitch");
		Assert.Equal(0.3f, music.volume, 3);
		Assert.False(music.isPlaying);
		ToGarage();
		TestGame.Run("click RaceButton", "wait 2");
		Assert.False(Sound("levelSoundtrack").isPlaying);

		TestGame.Boot(dir);
		music = Sound("menuSoundtrack");
		Assert.False(music.isPlaying);
		Assert.False(Game.options.uiSound);
		TestGame.Run("click BackButton", "click OptionsButton", "click MusicSwitch");
		Assert.True(music.isPlaying);
		Assert.Equal(0.3f, music.volume, 3);

		ToGarage();
		TestGame.Run("click RaceButton", "wait 2");
		EventInstance engine = Scenes.GetField<EventInstance>(LevelManager.Instance.vehicleAudioController, "engineSound");
		Assert.True(Scenes.GetField<bool>(engine, "playing"));
		Assert.Equal(0.3f, Scenes.GetField<float>(engine, "volume"), 3);
		// The track's soundtrack at the chosen volume (Forest's music volume is 1), the menu's again back in the menu.
		AudioSource race = Sound("levelSoundtrack");
		Assert.True(race.isPlaying);
		Assert.Equal(0.3f, race.volume, 3);
		Assert.False(music.isPlaying);
		TestGame.Run("click PauseButton", "click ExitButton", "wait 2");
		Assert.False(race.isPlaying);
		Assert.True(music.isPlaying);
		Assert.True(Scenes.GetField<bool>(engine, "released"));
	}

	[Fact]
	public void Controls_TiltShowsItsSensitivity_FlooredAndSaved_TheGamepadPickerNamesThePressedButton()
	{
		string dir = TestGame.Boot();
		string options = TestGame.Run("click BackButton", "click OptionsButton", "click TiltAutoControl", "slide TiltSensitivity 0.1", "show OptionsWindow");
		Assert.Contains("TiltSensitivity [slider 0.10]", options);
		Assert.Contains("Value: 20", options);
		Assert.DoesNotContain("SteeringSensitivity", options);
		Assert.False(Player.Find("TiltAutoControl").GetComponent<UIButton>().isEnabled);
		Assert.Contains("Waiting", TestGame.Run("click GamepadButton", "show GamepadButton"));
		Assert.Contains("Label: Button3", TestGame.Run("key JoystickButton3 down", "key JoystickButton3 up", "show GamepadButton"));

		TestGame.Boot(dir);
		Assert.Equal(Control.TiltAuto, Game.options.ctrl);
		Assert.Contains("TiltSensitivity [slider 0.20]", TestGame.Run("click BackButton", "click OptionsButton", "show OptionsWindow"));
	}

	[Fact]
	public void CameraFxAndAssists_SwitchedInTheOptions_ReachTheRace_AndAreSaved()
	{
		string dir = TestGame.Boot();
		TestGame.Run("click BackButton", "click OptionsButton", "click ColorFxSwitch", "click AssistSwitch", "click DrivingAssistSwitch");
		ToGarage();
		TestGame.Run("click RaceButton", "wait 1");
		Assert.True(Player.Find("MainCamera").GetComponent<AmplifyColorEffect>().enabled);
		Assert.False(Scenes.GetField<GameObject>(LevelManager.Instance, "assist").activeSelf);
		Assert.Equal(35f, Scenes.GetField<float>(Player.Find("PlayerCar").GetComponent<VehicleController>(), "maxSteerAngle"));

		TestGame.Boot(dir);
		Assert.False(Game.options.assist);
	}

	[Fact]
	public void Volume_ScalesTheResultRowSoundFromItsOwnBaseVolume()
	{
		TestGame.Boot();
		// The scene's mix (the data leaves sound out): the row tick at half the game-over sound.
		GameObject audio = AudioController.Instance.gameObject;
		audio.transform.Find("gameOverRow").GetComponent<AudioSource>().volume = 0.5f;
		AudioController.Instance = null;
		Object.Instantiate(audio, audio.transform.parent);
		Object.DestroyImmediate(audio);
		TestGame.Run("click BackButton", "click OptionsButton", "slide VolumeSlider 0.4");
		AudioController.Instance.GameOverRow();
		AudioController.Instance.GameOver();
		Assert.Equal(0.2f, Sound("gameOverRow").volume, 3);
		Assert.Equal(0.4f, Sound("gameOver").volume, 3);
	}

	[Fact]
	public void IntroFade_WaitsTheDelay_ThenFadesForTheDuration_ThenHides()
	{
		EngineLoop.Reset();
		Scenes.Intro();
		// Kept from loading the menu over it.
		Player.Find("Intro/Loading").SetActive(false);
		Intro intro = Player.Find("Intro").GetComponent<Intro>();
		UIPanel panel = intro.GetComponent<UIPanel>();
		intro.OnLevelSetted();
		Player.Pass(1.9f);
		Assert.Equal(1f, panel.alpha);
		Player.Pass(0.6f);
		Assert.InRange(panel.alpha, 0.4f, 0.6f);
		Player.Pass(0.6f);
		Assert.Equal(0f, panel.alpha);
		Player.Pass(8f);
		Assert.False(intro.gameObject.activeSelf);
	}
}
