/*
 * The game's central component: it sits on a root object of the Menu scene and is kept across
 * scenes. Awake loads the databases and the saved player state (GameSettings, UserBase), starts the
 * game services and gives a first run the default vehicle. Each time the Menu scene is loaded it
 * runs the menu's startup checks in turn: daily rewards, accepted invites, "our games", then the
 * store catalogue. The money, vehicle, progress and options members here are the forms the other
 * scripts call; the logic they hand on to lives in UserBase, GameBase and GameSettings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : UserBase
{
	public static GameManager Instance = null;

	/// <summary>
	/// The season the menu opens at after a career race; null opens the main screen.
	/// </summary>
	public static Season selectedMenuSeason;

	/// <summary>
	/// The loading overlay that Delegates.OnSomethingLoading and ShowLoadingScreen show. It must be a
	/// child of this object so it is kept across scenes with it.
	/// </summary>
	[SerializeField]
	GameObject loadingScreen;

	[SerializeField]
	UILabel loadingLabel;

	const string hideLoading = "HideLoading";

	const string menuScene = "Menu";

	/// <summary>
	/// Seconds each text of ShowLoadingScreen stays on the overlay.
	/// </summary>
	const float loadingTextTime = 1.5f;

	/// <summary>
	/// A second GameManager, from loading the Menu scene again, destroys itself so the kept one
	/// stays the only one.
	/// </summary>
	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);

		AssetsInit();
		// Before OnUserBaseAwake: achievementsDB.Init clears the completed flags the saved achievements set.
		GS_Init();
		OnUserBaseAwake();
		SocialSettings();

		Delegates.OnSomethingLoading += OnSomethingLoading;
		AttachOptionsListeners();
		SceneManager.sceneLoaded += OnSceneLoaded;
		Delegates.OnServiceLoggedIn += OnServiceLoggedIn;

		GiveDefaultVehicle();
	}

	/// <summary>
	/// A first run, or a reset profile, has an empty inventory: the default vehicle is given,
	/// selected and saved so the player can race at once.
	/// </summary>
	public void GiveDefaultVehicle()
	{
		if (vehicleInventory.vehicles.Count == 0)
		{
			AddVehicleToInventory(GetVehicleById(defaultVehicle));
			vehicleInventory.currentVehicleId = defaultVehicle;
			SaveLocalVehicleInventory();
		}
	}

	void OnDestroy()
	{
		if (Instance != this)
			return;
		Delegates.OnSomethingLoading -= OnSomethingLoading;
		Delegates.OnVolumeChanged -= OnVolumeChanged;
		Delegates.OnCameraColorChanged -= OnCameraColorChanged;
		Delegates.OnCameraDOFChanged -= OnCameraDOFChanged;
		SceneManager.sceneLoaded -= OnSceneLoaded;
		Delegates.OnServiceLoggedIn -= OnServiceLoggedIn;
		OnUserBaseDisabled();
		Instance = null;
	}

	/// <summary>
	/// A game-services sign-in that synced the scores also syncs the achievements: the services'
	/// descriptions, then the player's, then SyncAchievements. OnLoggedIn marks the achievements
	/// call finished without loading them, so the flag is cleared first.
	/// </summary>
	void OnServiceLoggedIn(SocialMediaName media, bool isLoggedIn)
	{
		if (media != SocialMediaName.GameServices || !isLoggedIn || !gameServices.shouldSyncServices)
			return;
		gameServices.isAchievementsCallFinished = false;
		gameServices.GetAchievementsMetadata();
	}

	void OnSceneLoaded(Scene scene, LoadSceneMode loadMode)
	{
		if (scene.name == menuScene)
			StartCoroutine(MenuStartup());
	}

	/// <summary>
	/// Runs one check after another: the next starts only when the one before has cleared its
	/// islemYapiliyor flag (the daily reward window keeps it set until the reward is claimed).
	/// </summary>
	IEnumerator MenuStartup()
	{
		// One frame, so the menu's Start methods run before the checks show anything.
		yield return null;

		DailyRewardsCek dailyRewardsCek = FindObjectOfType<DailyRewardsCek>();
		dailyRewardsCek.Hazir();
		yield return new WaitWhile(() => dailyRewardsCek.islemYapiliyor);

		FirebaseInviteManager.Instance.Hazir();
		yield return new WaitWhile(() => FirebaseInviteManager.Instance.islemYapiliyor);

		Oyunlarimiz.Instance.Hazir();
		StoreManager.Instance.GetProducts();
	}

	//////////////
	// LOADING
	/////////////

	void OnSomethingLoading(bool isLoading, string localizeKey, string replacement, float panelAlpha, bool autoHide, float hideTime)
	{
		CancelInvoke(hideLoading);
		loadingScreen.SetActive(isLoading);
		if (!isLoading)
			return;
		loadingLabel.text = Custom.GetLocalizeStr(localizeKey, replacement);
		if (autoHide)
			Invoke(hideLoading, hideTime);
	}

	void HideLoading()
	{
		loadingScreen.SetActive(false);
	}

	/// <summary>
	/// Shows the overlay with each text in turn, then hides it.
	/// </summary>
	public void ShowLoadingScreen(string[] texts)
	{
		StartCoroutine(ShowLoadingTexts(texts));
	}

	IEnumerator ShowLoadingTexts(string[] texts)
	{
		CancelInvoke(hideLoading);
		loadingScreen.SetActive(true);
		for (int i = 0; i < texts.Length; i++)
		{
			loadingLabel.text = Custom.GetLocalizeStr(texts[i]);
			yield return Yielders.Get(loadingTextTime);
		}
		HideLoading();
	}

	//////////////
	// MONEY AND VEHICLES
	/////////////

	/// <summary>
	/// Gold changes the gold balance and every other price type the money, as UserFinance.HasAmount
	/// checks them. Equal sets the balance to amount.
	/// </summary>
	public void UpdateMoney(int amount, PriceType type = PriceType.Money, Operation operation = Operation.Add)
	{
		if (type == PriceType.Gold)
			finance.gold = Apply(finance.gold, amount, operation);
		else
			finance.money = Apply(finance.money, amount, operation);
		SaveLocalFinance();
		if (Delegates.OnFinanceChanged != null)
			Delegates.OnFinanceChanged(type);
	}

	int Apply(int balance, int amount, Operation operation)
	{
		switch (operation)
		{
			case Operation.Sub:
				return balance - amount;
			case Operation.Equal:
				return amount;
			default:
				return balance + amount;
		}
	}

	UserVehicle FindUserVehicle(string vehicleId)
	{
		for (int i = 0; i < vehicleInventory.vehicles.Count; i++)
		{
			if (vehicleInventory.vehicles[i].vehicleId == vehicleId)
				return vehicleInventory.vehicles[i];
		}
		return null;
	}

	public bool HasVehicle(string vehicleId)
	{
		return FindUserVehicle(vehicleId) != null;
	}

	/// <summary>
	/// Null for an id that is not in the vehicle database.
	/// </summary>
	public Vehicle GetVehicleById(string vehicleId)
	{
		Vehicle vehicle;
		vehicleDB.vehiclesById.TryGetValue(vehicleId, out vehicle);
		return vehicle;
	}

	public UserVehicle GetUserCurrentVehicle()
	{
		return FindUserVehicle(vehicleInventory.currentVehicleId);
	}

	public Vehicle GetUserCurrentVehicleDetails()
	{
		return GetVehicleById(vehicleInventory.currentVehicleId);
	}

	/// <summary>
	/// -1 when the vehicle has no upgrade or is not owned.
	/// </summary>
	public int GetUserVehicleLastUpgradeInd(string vehicleId)
	{
		UserVehicle userVehicle = FindUserVehicle(vehicleId);
		if (userVehicle == null)
			return -1;
		return userVehicle.lastUpgradeInd;
	}

	/// <summary>
	/// Refused, with nothing changed, when the balance of that price type is below the price.
	/// Otherwise the price is paid, the vehicle's specs move to that upgrade and the inventory is
	/// saved.
	/// </summary>
	public bool UpgradeVehicle(string vehicleId, int upgradeInd, int price, PriceType priceType)
	{
		if (!finance.HasAmount(priceType, price))
			return false;
		UpdateMoney(price, priceType, Operation.Sub);
		FindUserVehicle(vehicleId).lastUpgradeInd = upgradeInd;
		vehicleDB.UpdateSpecs(vehicleId, upgradeInd);
		SaveLocalVehicleInventory();
		return true;
	}

	public void UnlockBonusVehicle(Vehicle vehicle)
	{
		AddVehicleToInventory(vehicle);
		SaveLocalVehicleInventory();
	}

	/// <summary>
	/// The id of the vehicle's first colour with price 0, or null when every colour has a price.
	/// </summary>
	public string FindFreeVehicleColor(string vehicleId)
	{
		Vehicle vehicle = GetVehicleById(vehicleId);
		for (int i = 0; i < vehicle.colors.Length; i++)
		{
			if (vehicle.colors[i].price == 0)
				return vehicle.colors[i].id;
		}
		return null;
	}

	//////////////
	// PROGRESS
	/////////////

	public void CompleteCurrentEvent()
	{
		CompleteEvent(currentSeasonId, currentEventId);
	}

	/// <summary>
	/// Returns whether the current licence is now complete.
	/// </summary>
	public bool CompleteCurrentCourse(float score, CupType cup, bool wonCup)
	{
		return LicenseCoursePassed(currentLicense.vehicleClass, currentLicenseCourse.index, score, cup, wonCup);
	}

	/// <summary>
	/// Moves to the course after the current one in the licence; false when the current one is the
	/// last.
	/// </summary>
	public bool SetNextCourse()
	{
		int next = currentLicense.courses.IndexOf(currentLicenseCourse) + 1;
		if (next >= currentLicense.courses.Count)
			return false;
		SelectCourse(currentLicense.courses[next]);
		return true;
	}

	/// <summary>
	/// The licence's first course not yet completed, or null when all are.
	/// </summary>
	public LicenseCourse FindNextCourse(License license)
	{
		for (int i = 0; i < license.courses.Count; i++)
		{
			if (!license.courses[i].completed)
				return license.courses[i];
		}
		return null;
	}

	/// <summary>
	/// The licence before this one in the licence list; null for the first.
	/// </summary>
	public License GetPrevLicense(ref License license)
	{
		int ind = licenses.IndexOf(license);
		return (ind > 0) ? licenses[ind - 1] : null;
	}

	/// <summary>
	/// The season before this one; null for the first.
	/// </summary>
	public Season GetPrevSeason(ref Season season)
	{
		int ind = Array.IndexOf(seasons, season);
		return (ind > 0) ? seasons[ind - 1] : null;
	}

	public bool HasAnyLicense()
	{
		for (int i = 0; i < licenses.Count; i++)
		{
			if (licenses[i].completed)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Courses not yet completed in the licences that are open: not completed, and the first or
	/// after a completed one, as the licence map locks them.
	/// </summary>
	public int WaitingLCoursesCount()
	{
		int count = 0;
		for (int i = 0; i < licenses.Count; i++)
		{
			License license = licenses[i];
			if (license.completed || (i > 0 && !licenses[i - 1].completed))
				continue;
			for (int j = 0; j < license.courses.Count; j++)
			{
				if (!license.courses[j].completed)
					count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Completed career events over all events, for example "3/8".
	/// </summary>
	public string GetCareerProgress()
	{
		int completed = 0;
		int total = 0;
		for (int i = 0; i < seasons.Length; i++)
		{
			for (int j = 0; j < seasons[i].careerEvents.Length; j++)
			{
				total++;
				if (seasons[i].careerEvents[j].completed)
					completed++;
			}
		}
		return string.Format("{0}/{1}", completed, total);
	}

	public void IncreaseGameCount()
	{
		statics.totalPlayed++;
		SaveLocalStatics();
	}

	public List<Achievement> achievements
	{
		get
		{
			return achievementsDB.achievements;
		}
	}

	public void CompleteAchievement(Achievement achievement)
	{
		achievement.completed = true;
		if (!userAchievements.Contains(achievement.achievementId))
			userAchievements.Add(achievement.achievementId);
		SaveLocalAchievements();
		gameServices.CompleteAchievement(achievement.achievementId, true);
	}

	//////////////
	// SCENES
	/////////////

	/// <summary>
	/// Needs the licence mode made by CreateMode first, as CreateLicenseGame reads its core.
	/// </summary>
	public void StartLicenseGame(License license, LicenseCourse course)
	{
		CreateLicenseGame(license, course);
		LoadGame();
	}

	/// <summary>
	/// Loads the scene of the current level: the track, or the licence's scene in licence mode.
	/// </summary>
	public void LoadGame()
	{
		SceneManager.LoadScene(levelTrackName);
	}

	public void BackToMainMenu()
	{
		SceneManager.LoadScene(menuScene);
	}

	/// <summary>
	/// Null when no track has that scene name.
	/// </summary>
	public Track FindTrackByName(string sceneName)
	{
		Track track;
		tracksByName.TryGetValue(sceneName, out track);
		return track;
	}

	/// <summary>
	/// Signs in to the game services first when needed.
	/// </summary>
	public void ShowLeaderboard(string leaderboardId)
	{
		if (IsGsLoggedIn())
			gameServices.ShowLeaderboardUI(leaderboardId);
		else
			gameServices.LoginAndShowLeaderboard(leaderboardId);
	}

	//////////////
	// OPTIONS
	/////////////

	/// <summary>
	/// Stores the volume, colour FX and depth of field that their controls raise through Delegates.
	/// Removed before added, so calling it again does not add them twice.
	/// </summary>
	public void AttachOptionsListeners()
	{
		Delegates.OnVolumeChanged -= OnVolumeChanged;
		Delegates.OnVolumeChanged += OnVolumeChanged;
		Delegates.OnCameraColorChanged -= OnCameraColorChanged;
		Delegates.OnCameraColorChanged += OnCameraColorChanged;
		Delegates.OnCameraDOFChanged -= OnCameraDOFChanged;
		Delegates.OnCameraDOFChanged += OnCameraDOFChanged;
	}

	void OnVolumeChanged(float volume)
	{
		options.volume = volume;
		SaveLocalOptions();
	}

	void OnCameraColorChanged(bool active)
	{
		options.colorFx = active;
		SaveLocalOptions();
	}

	void OnCameraDOFChanged(bool active)
	{
		options.dof = active;
		SaveLocalOptions();
	}

	public void ChangeControl(Control control)
	{
		options.ctrl = control;
		SaveLocalOptions();
	}

	public void ChangeSteeringSens(float sens)
	{
		options.steeringSens = sens;
		SaveLocalOptions();
	}

	public void ChangeTiltSens(float sens)
	{
		options.tiltSens = sens;
		SaveLocalOptions();
	}

	public void ChangeGraphicQualitySettings(GraphicQuality quality)
	{
		options.graphicQuality = quality;
		SaveLocalOptions();
	}

	public void ChangeResolutionSettings(ScreenResolution resolution)
	{
		options.resolution = resolution;
		SaveLocalOptions();
		SetScreenResolution();
	}

	/// <summary>
	/// HIGH keeps the screen size saved on the first run; each step below it takes a quarter off.
	/// </summary>
	public void SetScreenResolution()
	{
		float scale = 1f - 0.25f * Math.Abs(ScreenResolution.HIGH - options.resolution);
		Screen.SetResolution((int)(options.orgScreenSize[0] * scale), (int)(options.orgScreenSize[1] * scale), true);
	}

	public void ChangeAssistState(bool active)
	{
		options.assist = active;
		SaveLocalOptions();
	}

	public void ChangeDrivingAssistState(bool active)
	{
		drivingAssistActive = active;
		SaveDrivingAssist();
	}

	public void OnSoundFxStateChanged(bool active)
	{
		options.soundFx = active;
		SaveLocalOptions();
	}

	public void OnSoundtrackStateChanged(bool active)
	{
		options.music = active;
		SaveLocalOptions();
		if (Delegates.OnSoundtrackStateChanged != null)
			Delegates.OnSoundtrackStateChanged(active);
	}

	public void OnUISoundChanged(bool active)
	{
		options.uiSound = active;
		SaveLocalOptions();
	}

	public void SaveCamera(int camInd)
	{
		options.currentCamInd = camInd;
		SaveLocalOptions();
	}
}
