// The menu as the start builds it: window buttons and their history, the season list, the pop-up and
// the game-services login state.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// The windows open under the menu (its children but the header).
	static string[] Windows(string output)
	{
		return output.Split('\n').Where(l => l.StartsWith("  ") && !l.StartsWith("   ")).Select(l => l.Trim()).Where(l => l != "Header").ToArray();
	}

	static string[] OpenWindows() => Windows(TestGame.Show("Menu"));

	[Fact]
	public void MenuButtons_OpenTheirWindow_AndBackGoesThroughTheHistory()
	{
		TestGame.Boot();
		TestGame.Run("click BackButton");
		Assert.Equal(new[] { "MainScreen" }, OpenWindows());
		TestGame.Run("click PlayButton");
		Assert.Equal(new[] { "ModesWindow" }, OpenWindows());
		TestGame.Run("click LicenseMode");
		Assert.Equal(new[] { "LicensesWindow" }, OpenWindows());
		TestGame.Run("click BackButton");
		Assert.Equal(new[] { "ModesWindow" }, OpenWindows());
		TestGame.Run("click BackButton");
		Assert.Equal(new[] { "MainScreen" }, OpenWindows());
	}

	[Fact]
	public void SeasonNode_OpensTheEventsOfTheSeasonClicked()
	{
		TestGame.Boot();
		GameManager game = GameManager.Instance;
		foreach (VehicleClass c in new[] { VehicleClass.C, VehicleClass.B })
			for (int course = 0; course < 2; course++)
				game.LicenseCoursePassed(c, course, 10f, CupType.Gold, true);
		game.CompleteEvent("s1", "s1e1");
		game.CompleteEvent("s1", "s1e2");
		TestGame.Run("click BackButton", "click PlayButton", "click CareerMode");

		// The season nodes share their prefab's name: the second is tapped as NGUI would tap it.
		Player.Find("SeasonList/Grid").transform.GetChild(1).gameObject.SendMessage("OnClick");
		string shown = TestGame.Run("wait 1", "show Menu");
		Assert.Equal(new[] { "EventsWindow" }, Windows(shown));
		Assert.Equal("s2", MenuManager.Instance.selectedSeason.id);
		string[] levels = shown.Split('\n').Where(l => l.Trim().StartsWith("vehicleLevel:")).Select(l => l.Trim()).ToArray();
		Assert.Equal(new[] { "vehicleLevel: 2", "vehicleLevel: 3" }, levels);
	}

	[Fact]
	public void ResetProfile_ConfirmErasesTheProgress_LeavesTheDefaultCarToRace_CancelKeepsIt()
	{
		string dir = TestGame.Boot();
		GameManager.Instance.UpdateMoney(100, PriceType.Money, Operation.Equal);
		string popUp = TestGame.Run("click BackButton", "click ProfileButton", "click GuestCloudButton", "click ResetProfileButton", "show PopUp");
		Assert.Contains("YesButton [click]\n      Label: Reset", popUp);
		Assert.Contains("NoButton [click]\n      Label: Cancel", popUp);

		TestGame.Run("click NoButton");
		Assert.DoesNotContain("Panel", TestGame.Show("PopUp"));
		Assert.Equal(100, GameManager.Instance.finance.money);

		TestGame.Run("click ResetProfileButton", "click YesButton");
		Assert.DoesNotContain("Panel", TestGame.Show("PopUp"));
		// Without a restart the default car is there: the garage shows it and a training race starts.
		GameManager game = GameManager.Instance;
		TestGame.PassLicenceC();
		TestGame.Run("wait 2", "click PlayButton", "click TrainingMode", "click TrainingTracks/Forest");
		Assert.Equal(game.defaultVehicle, GarageBase.Instance.currentVehicle.vehicleId);
		TestGame.Run("click RaceButton", "wait 6");
		Assert.Equal(LevelState.Started, LevelManager.Instance.levelState);
		TestGame.Boot(dir);
		Assert.Equal(GameManager.Instance.defaultMoney, GameManager.Instance.finance.money);
	}

	[Fact]
	public void PopUp_NegativeButton_RunsOnlyTheNegativeAction_AndCloses()
	{
		TestGame.Boot();
		int positive = 0, negative = 0;
		PopUpMsg.Instance.Message("TITLE", "Sync %rep_me0%?", "now", () => positive++, () => negative++, false, "Upload", "Later", false);
		Assert.Contains("Message: Sync now?", TestGame.Show("PopUp"));
		TestGame.Run("click NoButton");
		Assert.Equal((0, 1), (positive, negative));
		Assert.DoesNotContain("Panel", TestGame.Show("PopUp"));
	}

	[Fact]
	public void SocialManager_LoginState_FollowsTheGameServices()
	{
		TestGame.Boot();
		SocialManager social = GameManager.Instance.social;
		Assert.False(social.isLoggedIn(SocialMediaName.GameServices));

		TestGame.Run("click BackButton", "click ProfileButton", "click LoginButton");
		Assert.True(Social.localUser.authenticated);
		Assert.True(social.isLoginFinished(SocialMediaName.GameServices));
		Assert.True(social.isLoggedIn(SocialMediaName.GameServices));
		Assert.True(social.isGSLoggedIn);
		Assert.True(social.isServiceLoggedIn);
		Assert.False(string.IsNullOrEmpty(social.serviceProfile(SocialMediaName.GameServices).playerId));
		Assert.False(social.isLoggedIn(SocialMediaName.NONE));

		TestGame.Run("click LogoutButton");
		Assert.False(Social.localUser.authenticated);
		Assert.False(social.isLoggedIn(SocialMediaName.GameServices));
		Assert.False(social.isGSLoggedIn);
	}
}
