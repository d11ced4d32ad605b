// GameManager's rules as the start runs them: money, course and event completion, the
// first-run inventory and the options, each read back after a restart on the saved data.
using System.Linq;
using Xunit;

public class GameManagerTests
{
	[Fact]
	public void FirstRun_GivesOnlyTheDefaultVehicle_Selected_AndARestartAddsNothing()
	{
		string dir = TestGame.Boot();
		for (int run = 0; run < 2; run++)
		{
			GameManager game = GameManager.Instance;
			Assert.Equal(new[] { game.defaultVehicle }, game.vehicleInventory.vehicles.Select(v => v.vehicleId));
			Assert.Equal(game.defaultVehicle, game.GetUserCurrentVehicleDetails().vehicleId);
			TestGame.Boot(dir);
		}
		// The vehicles' asset set up again (another scene load) lists its AI cars once.
		VehicleDB vehicles = GameManager.Instance.vehicleDB;
		int ais = vehicles.aiVehicles.Length;
		vehicles.Init();
		Assert.Equal(ais, vehicles.aiVehicles.Length);
	}

	[Theory]
	[InlineData(PriceType.Money, Operation.Add, 500, 36500, 0)]
	[InlineData(PriceType.Money, Operation.Sub, 500, 35500, 0)]
	[InlineData(PriceType.Money, Operation.Equal, 500, 500, 0)]
	[InlineData(PriceType.Gold, Operation.Add, 5, 36000, 5)]
	public void UpdateMoney_AppliesTheOperation_ShowsAndSavesTheBalance(PriceType type, Operation op, int amount, int money, int gold)
	{
		string dir = TestGame.Boot();
		GameManager.Instance.UpdateMoney(amount, type, op);
		Assert.Contains("Money: " + money.ToCurrency(), TestGame.Run("wait 1", "show Money"));
		Assert.Contains("Gold: " + gold.ToCurrency(), TestGame.Show("Gold"));
		TestGame.Boot(dir);
		Assert.Equal(money, GameManager.Instance.finance.money);
		Assert.Equal(gold, GameManager.Instance.finance.gold);
	}

	[Fact]
	public void CompleteCurrentCourse_SavesTheResult_AndTellsWhenTheLicenceIsComplete()
	{
		string dir = TestGame.Boot();
		TestGame.Run("click BackButton", "click PlayButton", "click LicenseMode", "click LicenseC");
		Assert.False(GameManager.Instance.CompleteCurrentCourse(15f, CupType.Silver, true));

		TestGame.Boot(dir);
		GameManager game = GameManager.Instance;
		Assert.Equal(15f, game.GetCourseScore(VehicleClass.C, 0));
		Assert.Equal(CupType.Silver, game.FindUserLicense(VehicleClass.C).courses[0].FindBestCup());
		Assert.Contains("courseCount: 1/2", TestGame.Run("click BackButton", "click PlayButton", "click LicenseMode", "show LicenseC"));
		// The licence node goes on with the course not yet passed; passing it completes the licence.
		TestGame.Run("click LicenseC");
		Assert.Equal(1, game.currentLicenseCourse.index);
		Assert.True(game.CompleteCurrentCourse(10f, CupType.Gold, true));
		TestGame.Boot(dir);
		Assert.True(GameManager.Instance.HasAnyLicense());
	}

	[Fact]
	public void CompleteCurrentEvent_SavesTheEventOfTheCareerRace()
	{
		string dir = TestGame.Boot();
		GameManager game = GameManager.Instance;
		TestGame.PassLicenceC();
		TestGame.Run("click BackButton", "click PlayButton", "click CareerMode", "click SeasonNode", "click EventNode");
		game.CompleteCurrentEvent();

		TestGame.Boot(dir);
		Season first = GameManager.Instance.seasons[0];
		Assert.True(first.careerEvents[0].completed);
		Assert.False(first.careerEvents[1].completed);
		Assert.Contains("Progress: 1/4", TestGame.Run("click BackButton", "click PlayButton", "show CareerMode"));
	}

	[Fact]
	public void Options_ChosenInTheOptionsWindow_AreRestoredAfterARestart()
	{
		string dir = TestGame.Boot();
		TestGame.Run("click BackButton", "click OptionsButton", "slide VolumeSlider 0.3", "click ColorFxSwitch", "click DOFSwitch",
			"click SoundFxSwitch", "click MusicSwitch", "click QualityDown", "click ManualControl", "slide SteeringSensitivity 0.5",
			"click DrivingAssistSwitch");

		TestGame.Boot(dir);
		GameManager game = GameManager.Instance;
		UserOptions options = game.options;
		Assert.Equal(0.3f, options.volume, 3);
		Assert.True(options.colorFx);
		Assert.False(options.dof);
		Assert.False(options.soundFx);
		Assert.False(options.music);
		Assert.Equal(GraphicQuality.LOW, options.graphicQuality);
		Assert.Equal(Control.Manual, options.ctrl);
		Assert.Equal(0.5f, options.steeringSens, 3);
		Assert.False(game.drivingAssistActive);
		Assert.Contains("VolumeSlider [slider 0.30]", TestGame.Run("click BackButton", "click OptionsButton", "show VolumeSlider"));
	}
}
