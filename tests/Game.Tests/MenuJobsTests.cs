// The menu's jobs, each run from the start as a player would: start and first-run profile, navigation,
// mode choice, store and purchase, free-coin offers, "our games", server messages, daily rewards,
// friend invites, links and analytics.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Firebase.Analytics;
using Xunit;

public class MenuJobsTests
{
	static int Money => GameManager.Instance.finance.money;

	// A fresh profile opens at the day-1 reward, which holds back the later startup checks (invites,
	// "our games", store catalogue) until it is claimed; this claims it and goes to the main screen.
	static void ClaimAndGoToMainScreen() => TestGame.Run("click ClaimButton", "click BackButton");

	[Fact]
	public void Start_MenuShowsTheMoney_AndTheFirstRunProfileIsSaved()
	{
		string dir = TestGame.Boot();
		GameManager game = GameManager.Instance;
		Assert.Contains("Money: " + game.defaultMoney.ToCurrency(), TestGame.Show("Header"));
		string player = game.profile.display_name;
		Assert.False(string.IsNullOrEmpty(player));

		TestGame.Boot(dir);
		Assert.Equal(player, GameManager.Instance.profile.display_name);
		Assert.Equal(game.defaultMoney, Money);
	}

	[Fact]
	public void MenuNavigation_AButtonOpensItsWindow_BackReturns()
	{
		TestGame.Boot();
		string modes = TestGame.Run("click BackButton", "click PlayButton", "show Menu");
		Assert.Contains("SELECT MODE", modes);
		Assert.DoesNotContain("MainScreen", modes);
		string main = TestGame.Run("click BackButton", "show Menu");
		Assert.Contains("MainScreen", main);
		Assert.DoesNotContain("ModesWindow", main);

		// Back tapped at once: the main screen, still closing, opens again from unseen, not through its closing fade.
		Player.Find("PlayButton").SendMessage("OnClick");
		UnityEngine.EngineLoop.Frame();
		Player.Find("BackButton").SendMessage("OnClick");
		UnityEngine.EngineLoop.Frame();
		Assert.Equal(0f, Player.Find("MainScreen").GetComponent<UIPanel>().alpha);
		TestGame.Run("wait 1");
		Assert.Equal(1f, Player.Find("MainScreen").GetComponent<UIPanel>().alpha);
	}

	[Fact]
	public void ChooseMode_NeedsALicence_ThenShowsTheTracksOfTheChosenMode()
	{
		TestGame.Boot();
		TestGame.Run("click BackButton", "click PlayButton", "click ArenaMode");
		Assert.Contains("You have to get one license at least.", TestGame.Show("TopMessage"));
		Assert.Contains("ModesWindow", TestGame.Show("Menu"));

		GameManager game = GameManager.Instance;
		TestGame.PassLicenceC();
		Assert.Contains("ArenaTracks", TestGame.Run("click ArenaMode", "show TracksWindow"));
		string training = TestGame.Run("click BackButton", "click TrainingMode", "show TracksWindow");
		Assert.Contains("TrainingTracks", training);
		Assert.DoesNotContain("ArenaTracks", training);
		Assert.Equal(typeof(Training), game.currentGameMode);
	}

	[Fact]
	public void Store_ShowsTheServerCatalogue_APurchaseIsRefusedAndMoneyStays()
	{
		TestGame.Boot();
		ClaimAndGoToMainScreen();
		string store = TestGame.Run("click StoreButton", "show StoreWindow");
		Assert.Contains("storePrice: $0.99", store);
		Assert.Contains("gameMoney: 5,000", store);

		int money = Money;
		TestGame.Run("click BuyButton");
		Assert.Contains("Purchase failed.", TestGame.Show("TopMessage"));
		Assert.Equal(money, Money);
	}

	[Fact]
	public void FreeCoinOffer_OpensItsLink_AndPaysOnce()
	{
		TestGame.Boot();
		ClaimAndGoToMainScreen();
		int money = Money;
		string click = TestGame.Run("click FreeCoinsButton", "click LikeOffer");
		Assert.Contains("OpenURL https://www.facebook.com/examplestudio", click);
		TestGame.Run("wait 1");
		Assert.Equal(money + 1000, Money);
		Assert.DoesNotContain("LikeOffer", TestGame.Show("StoreWindow"));
	}

	[Fact]
	public void OurGames_ShowsTheHeaderButtonAndBanner_TheBannerOrTheStoreGameOpensItsLink_TheStoreGamePays()
	{
		TestGame.Boot();
		ClaimAndGoToMainScreen();
		Assert.Contains("OurGamesButton", TestGame.Show("Header"));
		Assert.Contains("OurGamesList", TestGame.Show("MainScreen"));
		// The banner opens the game's store page and closes; its close button only closes it.
		Assert.Contains("OpenURL market://details?id=com.example.othergame", TestGame.Run("click OurGamesList"));
		Assert.DoesNotContain("OurGamesList", TestGame.Show("MainScreen"));
		Assert.DoesNotContain("OpenURL", TestGame.Run("click OurGamesButton", "click OurGamesList/CloseButton"));
		Assert.DoesNotContain("OurGamesList", TestGame.Show("MainScreen"));

		int money = Money;
		string click = TestGame.Run("click StoreButton", "click NewGameNode");
		Assert.Contains("OpenURL market://details?id=com.example.othergame", click);
		// A second tap while the first waits pays nothing more.
		TestGame.Run("click NewGameNode", "wait 2");
		Assert.Equal(money + 1000, Money);
	}

	// A server whose "our games" reply turns automatic banners off: the banner count is never saved,
	// and the menu opened again (back from a race) still shows the game's button.
	[Fact]
	public void OurGames_WithoutAutomaticBanners_TheMenuOpensAgain()
	{
		TestGame.Boot();
		string reply = "{\"data\":{\"otomatik_goster\":false,\"oyunlar\":[{\"baslik\":\"Example Rally\",\"market_url\":\"market://details?id=com.example.othergame\",\"icon_url\":\"" + TestGame.ServerUrl + "/images/icon.png\",\"banner_url\":\"" + TestGame.ServerUrl + "/images/banner.png\"}]}}";
		// Every other request is handed on to the server stand-in.
		Func<HttpListenerRequest, byte[]> answer = request =>
		{
			if (request.Url.AbsolutePath == "/Ads/oyunlarimiz.php")
				return Encoding.UTF8.GetBytes(reply);
			using (HttpClient real = new HttpClient())
				return real.Send(new HttpRequestMessage(new HttpMethod(request.HttpMethod), TestGame.ServerUrl + request.Url.PathAndQuery) { Content = request.HasEntityBody ? new StreamContent(request.InputStream) { Headers = { { "Content-Type", request.ContentType } } } : null }).Content.ReadAsByteArrayAsync().Result;
		};
		TestGame.WithServer(answer, () =>
		{
			TestGame.Boot();
			ClaimAndGoToMainScreen();
			Assert.Contains("OurGamesButton", TestGame.Show("Header"));
			UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
			Player.Pass(Player.Settle);
			Assert.Contains("OurGamesButton", TestGame.Show("Header"));
		});
	}

	[Fact]
	public void ServerMessages_ShowInTurn_TheCoinMessagePays()
	{
		TestGame.Boot();
		Assert.Contains("mesajSayiLabel: 2", TestGame.Show("MessagesButton"));
		// The menu opened again (back from a race) still holds the server's messages.
		UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
		Player.Pass(Player.Settle);
		Assert.Contains("mesajSayiLabel: 2", TestGame.Show("MessagesButton"));
		Assert.Contains("Welcome, racer!", TestGame.Run("click MessagesButton", "show PopUp"));
		Assert.Contains("Take 500 coins on us.", TestGame.Run("click CloseButton", "click MessagesButton", "show PopUp"));
		int money = Money;
		TestGame.Run("click YesButton");
		Assert.Equal(money + 500, Money);
	}

	[Fact]
	public void DailyRewards_ClaimDay1Pays_ASecondClaimTheSameDayIsRefused_TheButtonOpensDay2ADayLater()
	{
		string dir = TestGame.Boot();
		GameManager game = GameManager.Instance;
		int paid = game.defaultMoney + game.dailyRewards[0].coin;
		TestGame.Run("click ClaimButton");
		Assert.Equal(paid, Money);
		TestGame.Run("click ClaimButton");
		Assert.Equal(paid, Money);

		TestGame.Boot(dir);
		string menu = TestGame.Show("Menu");
		Assert.Contains("MainScreen", menu);
		Assert.DoesNotContain("ClaimButton", menu);
		// The main screen's button checks the time too: nothing the same day, day 2 a day later.
		Assert.DoesNotContain("ClaimButton", TestGame.Run("click DailyRewardsButton", "show Menu"));
		Assert.Equal(paid, Money);
		foreach (string id in GameManager.Instance.userDailyRewards.Keys.ToList())
			GameManager.Instance.userDailyRewards[id] -= 24 * 3600;
		Assert.Contains("Reward 2", TestGame.Run("click DailyRewardsButton", "show DailyRewardsWindow"));
	}

	// A car reward naming no vehicle of the game shows no car.
	[Fact]
	public void DailyRewards_ACarRewardOfNoKnownVehicle_ShowsNoCar()
	{
		TestGame.Boot();
		GameManager.Instance.dailyRewards[3].vehicleId = "NoSuchCar";
		Assert.DoesNotContain("brand", TestGame.Run("click BackButton", "click DailyRewardsButton", "show DailyRewardsWindow"));
	}

	[Fact]
	public void FriendInvites_SentAfterLogin_AnAcceptedOnePaysAtTheNextStart()
	{
		string inviter = TestGame.Boot();
		ClaimAndGoToMainScreen();
		TestGame.Run("click ProfileButton", "click LoginButton", "click BackButton", "click InviteFriendsButton", "click YesButton");
		Assert.Contains("Your invitation has been sent to 1 friends", TestGame.Show("TopMessage"));
		string invite = GameManager.Instance.invites.Single();
		int money = Money;

		// The friend's game opens from the invite link.
		Environment.SetEnvironmentVariable("GAME_INVITE_ID", invite);
		try
		{
			TestGame.Boot();
			ClaimAndGoToMainScreen();
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_INVITE_ID", null);
		}

		TestGame.Boot(inviter);
		Assert.Equal(money + GameManager.Instance.coinsPerInvite, Money);
		Assert.Contains("CONGRATULATIONS!", TestGame.Show("PopUp"));
		Assert.Empty(GameManager.Instance.invites);
	}

	[Fact]
	public void Links_TheUserAgreementButtonOpensItsPage()
	{
		TestGame.Boot();
		Assert.Contains("OpenURL http://studio.example/user-agreement.html", TestGame.Run("click BackButton", "click UserAgreementButton"));
	}

	[Fact]
	public void Analytics_StartingALicenceCourseIsLogged()
	{
		TestGame.Boot();
		int before = FirebaseAnalytics.loggedEvents.Count;
		TestGame.Run("click BackButton", "click PlayButton", "click LicenseMode", "click LicenseC");
		Assert.Contains("License_Started license_name=C course_name=C-1", FirebaseAnalytics.loggedEvents.Skip(before));
	}
}
