// The Menu scene: the kept managers (GameManager with allSettings from data/, audio, ads, analytics,
// store), the startup services, the top message and pop-up, and MenuManager with its windows. Each window
// is a MenuTree the menu's buttons open; its buttons carry the calls a scene file would wire.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using static Scenes;

public static partial class Scenes
{
	public static void Menu()
	{
		List<GameObject> roots = new List<GameObject>();

		// ---- kept across scenes ----
		GameObject gm = Obj("GameManager");
		roots.Add(gm);
		GameManager manager = Add<GameManager>(gm);
		manager.allSettings = GameData.settings;
		Add<Delegates>(gm);
		GameObject loading = Obj("LoadingScreen", gm, false);
		Set(manager, "loadingScreen", loading);
		Set(manager, "loadingLabel", Label("LoadingText", loading));
		AudioController audio = Add<AudioController>(Obj("Audio", gm));
		// Each sound on its own source, named after its field, with a blank clip; the two soundtracks loop.
		foreach (FieldInfo f in typeof(AudioController).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
			if (f.FieldType == typeof(AudioSource))
			{
				AudioSource source = Add<AudioSource>(Obj(f.Name, audio.gameObject));
				source.clip = new AudioClip { name = f.Name };
				source.loop = f.Name.EndsWith("Soundtrack");
				f.SetValue(audio, source);
			}

		GameObject ads = Obj("AdManager");
		roots.Add(ads);
		AdManager adManager = Add<AdManager>(ads);
		Set(adManager, "ads", AdCompanies(adManager));
		roots.Add(Add<FirebaseManager>(Obj("FirebaseManager")).gameObject);
		roots.Add(Add<StoreManager>(Obj("StoreManager")).gameObject);

		// ---- this scene's services, messages and pop-up ----
		GameObject services = Obj("Services");
		roots.Add(services);
		Add<FirebaseInviteManager>(services);
		DailyRewardsCek dailyRewardsCek = Add<DailyRewardsCek>(services);
		Oyunlarimiz ourGames = Add<Oyunlarimiz>(services);

		GameObject top = Obj("TopMessage");
		roots.Add(top);
		TopMsgUI topMsg = Add<TopMsgUI>(top);
		GameObject topPanel = Obj("Panel", top, false);
		Set(topMsg, "panel", topPanel);
		Set(topMsg, "titleLabel", Label("Title", topPanel));
		Set(topMsg, "msgLabel", Label("Message", topPanel));

		GameObject pop = Obj("PopUp");
		roots.Add(pop);
		PopUpMsg popUp = Add<PopUpMsg>(pop);
		GameObject popPanel = Obj("Panel", pop, false);
		Set(popUp, "panel", popPanel);
		Set(popUp, "titleLabel", Label("Title", popPanel));
		Set(popUp, "msgLabel", Label("Message", popPanel));
		UIButton yes = Button("YesButton", popPanel, popUp.PositiveButtonClicked, "");
		Set(popUp, "positiveButton", yes.gameObject);
		Set(popUp, "positiveLabel", yes.GetComponentInChildren<UILabel>(true));
		UIButton no = Button("NoButton", popPanel, popUp.NegativeButtonClicked, "");
		Set(popUp, "negativeButton", no.gameObject);
		Set(popUp, "negativeLabel", no.GetComponentInChildren<UILabel>(true));
		Set(popUp, "closeButton", Button("CloseButton", popPanel, popUp.Close, "CLOSE").gameObject);

		// ---- the menu ----
		GameObject ui = Obj("Menu");
		roots.Add(ui);
		Add<UIPanel>(ui);
		MenuManager menu = Add<MenuManager>(ui);

		GameObject header = Obj("Header", ui);
		Add<FinanceMoney>(Label("Money", header).gameObject);
		Add<FinanceGold>(Label("Gold", header).gameObject);
		GameObject messages = Obj("MessagesButton", header);
		Add<BoxCollider>(messages);
		Add<MesajButon>(messages);
		Set(ourGames, "mesajButon", messages);
		GameObject ourGamesButton = Obj("OurGamesButton", header);
		Add<BoxCollider>(ourGamesButton);
		Set(ourGames, "oyunlarimizButonUI", Add<OyunlarimizHeaderButon>(ourGamesButton));
		Button("StoreButton", header, menu.GoToStore, "STORE");
		UIButton back = Button("BackButton", header, () => MenuManager.Instance.GoBack(true), "BACK");

		// main screen (shown when the menu opens)
		MenuTree main = Window("MainScreen", ui);
		main.gameObject.SetActive(true);
		OyunlarimizListe banner = Add<OyunlarimizListe>(Obj("OurGamesList", main.gameObject, false));
		Set(ourGames, "oyunlarimizBannerUI", banner);
		Add<BoxCollider>(banner.gameObject);
		EventDelegate.Add(Add<UIButton>(banner.gameObject).onClick, banner.GoToUrl);
		Button("CloseButton", banner.gameObject, banner.Kapat, "X");
		GameObject play = WindowButton<SelectGameModeButton>("PlayButton", main.gameObject, "PLAY");
		Button("DailyRewardsButton", main.gameObject, dailyRewardsCek.Hazir, "DAILY REWARDS");
		Button("FreeCoinsButton", main.gameObject, menu.GoToStoreFree, "FREE COINS");
		GameObject achievementsButton = WindowButton<SelectGameModeButton>("AchievementsButton", main.gameObject, "ACHIEVEMENTS");
		GameObject leaderboardsButton = WindowButton<OpenGameServicesButton>("LeaderboardsButton", main.gameObject, "LEADERBOARDS");
		GameObject optionsButton = WindowButton<SelectGameModeButton>("OptionsButton", main.gameObject, "OPTIONS");
		GameObject profileButton = WindowButton<SelectGameModeButton>("ProfileButton", main.gameObject, "PROFILE");
		Add<InviteFriendsButton>(Clickable("InviteFriendsButton", main.gameObject, "INVITE FRIENDS"));
		Add<ReadUserAgreementButton>(Clickable("UserAgreementButton", main.gameObject, "USER AGREEMENT"));

		// modes
		MenuTree modes = Window("ModesWindow", ui, "SELECT MODE");
		MenuTree seasons = Window("SeasonsWindow", ui, "CAREER");
		MenuTree events = Window("EventsWindow", ui, "EVENTS");
		MenuTree licenses = Window("LicensesWindow", ui, "LICENSES");
		MenuTree tracks = Window("TracksWindow", ui, "TRACKS");
		ModeNode career = ModeButton("CareerMode", modes.gameObject, "@Mode_Career", seasons);
		Add<CareerMapButton>(career.gameObject);
		Set(career, "detailLables", new[] { Label("Progress", career.gameObject) });
		ModeButton("ArenaMode", modes.gameObject, "@Mode_Arena", tracks);
		ModeButton("TrainingMode", modes.gameObject, "@Mode_Training", tracks);
		ModeNode license = ModeButton("LicenseMode", modes.gameObject, "@Mode_License", licenses);
		Set(menu, "seasonsButton", career);
		Set(menu, "licensesButton", Add<LicenseMapButton>(license.gameObject));

		GameObject seasonList = Obj("SeasonList", seasons.gameObject);
		SeasonList list = Add<SeasonList>(seasonList);
		Add<UIScrollToObject>(seasonList);
		Add<UIGrid>(Obj("Grid", seasonList));
		Set(list, "seasonNodePrefab", Prefabs.SeasonNode);
		Set(list, "windowUI", events);
		GameObject eventList = Obj("EventList", events.gameObject);
		Set(Add<EventList>(eventList), "eventPrefab", Prefabs.EventNode);
		Add<UIScrollToObject>(eventList);
		Add<UIGrid>(Obj("Grid", eventList));

		foreach (LicenseObj licenseObj in GameData.settings.assets.licenseDB.licenseObjs)
		{
			GameObject node = Obj("License" + licenseObj.license.licenseName, licenses.gameObject);
			Add<BoxCollider>(node);
			Set(Add<LicenseNode>(node), "licenseObj", licenseObj);
			Add<ScaleTweener>(Obj("go", node));
		}

		ModeTypeWindow modeType = Add<ModeTypeWindow>(tracks.gameObject);
		List<ModeWindow> modeWindows = new List<ModeWindow>();
		foreach (string mode in new[] { "Arena", "Training" })
		{
			GameObject trackList = Obj(mode + "Tracks", tracks.gameObject, false);
			modeWindows.Add(new ModeWindow { mode = new TypeReferences.ClassTypeReference(mode), window = trackList });
			foreach (ModeTrackInfo info in GameData.Get<ModeObj>("Mode_" + mode).modeCore.trackInfos)
			{
				Track track = info.trackObj.m_track;
				Button(track.sceneName, trackList, () =>
				{
					GameManager.Instance.CreateNewRegularGame(track);
					MenuManager.Instance.LoadGarage();
				}, track.trackName);
			}
		}
		modeType.windows = new AllModeWindows { modeWindows = modeWindows.ToArray() };

		// garage (its car and upgrade button come with the GarageAdditive scene); its own BACK hides them
		MenuTree garage = Window("GarageWindow", ui, "GARAGE");
		UIButton garageBack = Button("BackButton", garage.gameObject, menu.CloseGarage, "BACK");
		EventDelegate.Add(garageBack.onClick, () => MenuManager.Instance.GoBack(true));
		Button("RaceButton", garage.gameObject, () => GameManager.Instance.LoadGame(), "RACE");

		// store
		MenuTree store = Window("StoreWindow", ui, "STORE");
		StoreUIManager storeUI = Add<StoreUIManager>(store.gameObject);
		GameObject content = Obj("Content", store.gameObject);
		Set(storeUI, "content", content);
		Set(storeUI, "productGrid", Add<UIGrid>(Obj("Products", content)));
		Set(storeUI, "productPrefab", Prefabs.ProductNode);
		GameObject frees = Obj("FreeOffers", content);
		Set(storeUI, "freeGrid", Add<UIGrid>(frees));
		foreach (FreeOperation op in Enum.GetValues(typeof(FreeOperation)))
		{
			GameObject offer = Obj(op + "Offer", frees);
			FreeProductNode node = Add<FreeProductNode>(offer);
			node.type = op;
			EventDelegate.Add(Add<UIButton>(offer).onClick, node.OnButtonClick);
			Add<BoxCollider>(offer);
		}
		Set(storeUI, "newGameGrid", Add<UIGrid>(Obj("NewGames", content)));
		Set(storeUI, "newGamePrefab", Prefabs.NewGameNode);

		// daily rewards, achievements, leaderboards
		MenuTree daily = Window("DailyRewardsWindow", ui, "DAILY REWARDS");
		GameObject rewardList = Obj("DailyRewardList", daily.gameObject);
		Set(Add<DailyRewardList>(rewardList), "rewardNode", Prefabs.RewardNode);
		Add<UIGrid>(Obj("Grid", rewardList));

		MenuTree achievements = Window("AchievementsWindow", ui, "ACHIEVEMENTS");
		GameObject achievementList = Obj("AchievementList", achievements.gameObject);
		Set(Add<AchievementList>(achievementList), "achievementPrefab", Prefabs.AchievementNode);
		Add<UIGrid>(Obj("Grid", achievementList));

		MenuTree boards = Window("LeaderboardsWindow", ui);
		LeaderboardsUI boardsUI = Add<LeaderboardsUI>(boards.gameObject);
		Set(boardsUI, "title", Label("Title", boards.gameObject));
		GameObject boardModes = Obj("Modes", boards.gameObject);
		Set(boardsUI, "modes", boardModes);
		BoardButton("TimeTrialBoards", boardModes, ScoreType.TimeTrial, "TIME TRIAL");
		BoardButton("DriftBoards", boardModes, ScoreType.Drift, "DRIFT");
		GameObject boardTracks = Obj("Tracks", boards.gameObject);
		Set(boardsUI, "tracks", boardTracks);
		Set(Add<LeaderboardTrackList>(boardTracks), "leaderboardTrackPrefab", Prefabs.LeaderboardNode);
		Add<UIGrid>(Obj("Grid", boardTracks));

		// options
		MenuTree options = Window("OptionsWindow", ui, "OPTIONS");
		OptionsBuild(options.gameObject);

		// profile and cloud
		MenuTree profile = Window("ProfileWindow", ui, "PROFILE");
		MenuTree sync = Window("SyncWindow", ui, "CLOUD SAVE");
		ProfileBuild(profile.gameObject, sync);
		SyncBuild(sync.gameObject);

		MenuTree assist = Window("AssistWindow", ui, "DRIVING ASSIST");
		AssistWindow assistWindow = Add<AssistWindow>(assist.gameObject);
		Button("ApplyButton", assist.gameObject, assistWindow.Apply, "OK");

		// what MenuManager and the buttons open
		Set(menu, "assistWindow", assistWindow);
		Set(menu, "mainMenu", main);
		Set(menu, "mainMenuPanel", main.gameObject);
		Set(menu, "garagePanel", garage);
		Set(menu, "dailyRewardWindow", daily);
		Set(menu, "storePanel", store);
		Set(menu, "eventsPanel", events);
		Set(menu, "seasonsPanel", seasons);
		foreach (MenuTree window in new[] { modes, seasons, events, licenses, tracks, garage, store, daily, achievements, boards, options, profile, sync, assist })
			window.window.objsToDeactive = new[] { main.gameObject };
		garage.window.objsToDeactive = new[] { main.gameObject, back.gameObject };
		play.GetComponent<MenuButton>().window = modes.window;
		achievementsButton.GetComponent<MenuButton>().window = achievements.window;
		leaderboardsButton.GetComponent<MenuButton>().window = boards.window;
		optionsButton.GetComponent<MenuButton>().window = options.window;
		profileButton.GetComponent<MenuButton>().window = profile.window;

		Fill(roots.ToArray());
	}

	// The ads of the two ad companies, each calling AdManager's functions for that company.
	static object AdCompanies(AdManager adManager)
	{
		Type voAd = typeof(AdManager).GetNestedType("VOAd", BindingFlags.NonPublic);
		Type company = typeof(AdManager).GetNestedType("AdCompany", BindingFlags.NonPublic);
		IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(voAd));
		foreach (string name in new[] { "UnityAds", "Admob" })
		{
			object ad = Activator.CreateInstance(voAd, true);
			Set(ad, "company", Enum.Parse(company, name));
			Set(ad, "rewardedUnitId", name == "Admob" ? "admob-rewarded" : "rewardedVideo");
			Set(ad, "interstitialUnitId", name == "Admob" ? "admob-interstitial" : "video");
			Set(ad, "bannerUnitId", "");
			Set(ad, "prepareRewardedFunc", new EventDelegate(adManager, name + "_PrepareRewarded"));
			Set(ad, "prepareInterstitialFunc", new EventDelegate(adManager, name + "_PrepareInterstitial"));
			Set(ad, "showRewardedFunc", new EventDelegate(adManager, name + "_ShowRewardedAd"));
			Set(ad, "showInterstitialFunc", new EventDelegate(adManager, name + "_ShowInterstitial"));
			list.Add(ad);
		}
		return list;
	}

	static GameObject Clickable(string name, GameObject parent, string text)
	{
		GameObject go = Obj(name, parent);
		Add<BoxCollider>(go);
		Label("Label", go, text);
		return go;
	}

	// A MenuButton of that kind (its window is set when the windows exist).
	static GameObject WindowButton<T>(string name, GameObject parent, string text) where T : MenuButton
	{
		GameObject go = Clickable(name, parent, text);
		Add<T>(go);
		return go;
	}

	static ModeNode ModeButton(string name, GameObject parent, string modeAsset, MenuTree opens)
	{
		GameObject go = Obj(name, parent);
		Add<BoxCollider>(go);
		Add<ScaleTweener>(go);
		ModeNode node = Add<ModeNode>(go);
		Set(node, "modeObj", GameData.Get<ModeObj>(modeAsset.Substring(1)));
		Set(node, "title", Label("Title", go));
		Set(node, "objToActive", opens.gameObject);
		node.window = opens.window;
		return node;
	}

	static void BoardButton(string name, GameObject parent, ScoreType type, string title)
	{
		GameObject go = Clickable(name, parent, title);
		LeaderboardModeButton button = Add<LeaderboardModeButton>(go);
		Set(button, "scoreType", type);
		Set(button, "title", title);
	}

	static void OptionsBuild(GameObject window)
	{
		Add<OptionsController>(window);
		Set(window.GetComponent<OptionsController>(), "graphicLabel", Label("Quality", window));
		Set(window.GetComponent<OptionsController>(), "resolutionLabel", Label("Resolution", window));
		Set(window.GetComponent<OptionsController>(), "languageLabel", Label("Language", window));
		OptionButton<ChangeGraphicQualityButton>("QualityDown", window, "Prev");
		OptionButton<ChangeGraphicQualityButton>("QualityUp", window, "Next");
		OptionButton<ChangeResolutionButton>("ResolutionDown", window, "Prev");
		OptionButton<ChangeResolutionButton>("ResolutionUp", window, "Next");
		Add<ChangeLanguageButton>(Clickable("LanguageButton", window, "LANGUAGE"));
		Switch<SoundFXSwitch>("SoundFxSwitch", window);
		Switch<SoundtrackSwitch>("MusicSwitch", window);
		Switch<UISoundSwitch>("UISoundSwitch", window);
		Switch<ColorFxSwitch>("ColorFxSwitch", window);
		Switch<DOFSwitch>("DOFSwitch", window);
		Switch<AssistSwitch>("AssistSwitch", window);
		Switch<DrivingAssistSwitch>("DrivingAssistSwitch", window);
		Switch<GameServicesSwitch>("GameServicesSwitch", window);
		Slider<VolumeSlider>("VolumeSlider", window);
		GameObject steering = Slider<SteeringSensitivity>("SteeringSensitivity", window);
		GameObject tilt = Slider<TiltSensitivity>("TiltSensitivity", window);
		foreach (Control ctrl in Enum.GetValues(typeof(Control)))
		{
			GameObject go = Clickable(ctrl + "Control", window, ctrl.ToString());
			Add<UIButton>(go);
			SelectCtrlButton button = Add<SelectCtrlButton>(go);
			Set(button, "control", ctrl);
			Set(button, "gyroSens", tilt);
			Set(button, "steeringSens", steering);
		}
		Add<GamepadButtonSetup>(Clickable("GamepadButton", window, "GAMEPAD"));
	}

	static void OptionButton<T>(string name, GameObject parent, string action) where T : MonoBehaviour
	{
		GameObject go = Clickable(name, parent, action == "Next" ? ">" : "<");
		Add<UIButton>(go);
		T button = Add<T>(go);
		FieldInfo f = typeof(T).GetField("buttonAction", BindingFlags.Instance | BindingFlags.NonPublic);
		f.SetValue(button, Enum.Parse(f.FieldType, action));
	}

	static void Switch<T>(string name, GameObject parent) where T : UISwitchButton
	{
		GameObject go = Obj(name, parent);
		Add<BoxCollider>(go);
		Add<T>(go);
	}

	static GameObject Slider<T>(string name, GameObject parent) where T : MonoBehaviour
	{
		GameObject go = Obj(name, parent);
		Add<UISlider>(go);
		Label("Value", go);
		Add<T>(go);
		return go;
	}

	static void ProfileBuild(GameObject window, MenuTree sync)
	{
		UserProfileMainUI profile = Add<UserProfileMainUI>(window);
		Add<UIGrid>(Obj("Grid", window));
		GameObject user = Obj("UserInfo", window);
		Set(profile, "userInfoWindow", user);
		Add<LogoutButton>(Clickable("LogoutButton", user, "LOGOUT"));
		Add<SelectGameModeButton>(Clickable("CloudButton", user, "CLOUD SAVE")).window = sync.window;
		GameObject guest = Obj("GuestInfo", window);
		Set(profile, "guestInfoWindow", guest);
		Set(Add<UserGuestWindowUI>(guest), "username", Label("Username", guest));
		GameObject login = Clickable("LoginButton", guest, "LOGIN");
		Add<UIButton>(login);
		Add<LoginButton>(login);
		Add<SelectGameModeButton>(Clickable("GuestCloudButton", guest, "CLOUD SAVE")).window = sync.window;
		Set(profile, "friendsWindow", Obj("Friends", window));
	}

	static void SyncBuild(GameObject window)
	{
		SYNCWindow sync = Add<SYNCWindow>(window);
		GameObject progress = Obj("Progress", window);
		Set(sync, "progressWindow", progress);
		Set(Add<UserProgressWindowUI>(Obj("LocalProgress", progress)), "syncType", SyncType.Local);
		Button("UploadButton", progress, sync.SaveProgress, "UPLOAD");
		Button("RecoverButton", progress, sync.OpenRecover, "DOWNLOAD");
		Add<SyncProgressButton>(Button("SyncProgressButton", progress, null, "SYNC").gameObject);
		Add<UploadCloudDataButton>(Clickable("UploadCloudDataButton", progress, "UPLOAD DATA"));
		Add<CloudDataUI>(Obj("LocalData", progress));
		Add<ResetProfile>(Clickable("ResetProfileButton", progress, "RESET PROFILE"));
		Add<ResetGameDataButton>(Clickable("ResetGameDataButton", progress, "RESET DATA"));
		Add<CancelSyncProfile>(Clickable("CancelSyncButton", progress, "UNLINK"));
		GameObject recover = Obj("Recover", window);
		Set(sync, "recoverWindow", recover);
		Set(Add<UserProgressWindowUI>(Obj("RemoteProgress", recover)), "syncType", SyncType.Remote);
		Button("ConfirmDownloadButton", recover, sync.StartRecover, "DOWNLOAD SAVE");
		Button("ProgressButton", recover, sync.GoBack, "BACK");
		Add<DownloadCloudDataButton>(Clickable("DownloadCloudDataButton", recover, "DOWNLOAD DATA"));
		Add<CloudDataUI>(Obj("RemoteData", recover));
	}
}
