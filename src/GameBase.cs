/*
 * Holds the active race Mode and routes every level, track, license and replay query through it,
 * so the getters only make sense once mode has been built by Reset, CreateMode or one of the
 * Create*Game methods. CreateMode makes an unconfigured mode of the type a ModeCore names. The
 * Create*Game methods then replace it with a configured mode that reuses the same ModeCore, and
 * they set isGameReady. Reset drops back to a plain Mode with no core and no level values. A
 * server reply passes through CheckWWError (transport error or empty body), CheckServerError
 * (known error texts), GetServerResponseObj (JSON to data and token) and CheckServerHandshake
 * (token and bundle id).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.Linq;
using UnityEngine.SceneManagement;
using Prime31;


[Serializable]
public class GameBase : GameSettings
{
	[HideInInspector]
	public Mode mode;
	bool m_isGameReady;

	public GameBase ()
	{
	}

	//////////////
	// GAME SETTERS
	/////////////
	public int modeMaxMoney
	{
		// A zero in the level values means unset, so a level with modeMaxMoney 0 gives 50000 and a
		// level with 20000 gives 20000. It reads mode.levelValues with no null check, so it throws
		// after Reset, which nulls levelValues.
		get{ return (mode.levelValues.modeMaxMoney == 0) ? 50000 : mode.levelValues.modeMaxMoney; }
	}

	public float modDriftParaCarpan
	{
		// The same zero-means-default rule applies: 0f gives a multiplier of 1f, which leaves
		// drift money unscaled.
		get{ return (mode.levelValues.modDriftParaCarpan == 0f) ? 1f : mode.levelValues.modDriftParaCarpan; }
	}

	public string currentSeasonId
	{
		get{ return mode.careerSeasonId; }
	}

	public string currentEventId
	{
		get{ return mode.careerEventId; }
	}

	public License currentLicense
	{
		get{ return mode.currentLicense; }
	}

	public LicenseCourse currentLicenseCourse
	{
		get{ return mode.currentCourse; }
		set{ mode.currentCourse = value; }
	}

	public bool licenseCourseRecorded
	{
		// Needs a non-null current license course. It is true when that course's replay data
		// reports that it exists.
		get{ return currentLicenseCourse.replayData.exists; }
	}

	public bool licenseHasAI
	{
		// True when the current course lists at least one AI opponent. It throws if no course is
		// set.
		get{ return currentLicenseCourse.ais.Count != 0; }
	}


	///////////////////
	public Type currentGameMode
	{ 
		// Uses the runtime type of mode. After Reset this is the plain Mode type, so all four
		// is*Mode checks below return false. The checks use exact type equality, so a subclass of
		// one of these modes would not count.
		get{ return mode.GetType(); }
	}

	public ModeCore currentModeCore
	{ 
		get{ return mode.modeCore; }
	}

	public bool isCareerMode
	{ 
		get{ return (currentGameMode == typeof(Career)); }
	}

	public bool isLicenseMode
	{ 
		get{ return (currentGameMode == typeof(LicenseMode)); }
	}

	public bool isArenaMode
	{ 
		get{ return (currentGameMode == typeof(Arena)); }
	}

	public bool isTrainingMode
	{ 
		get{ return (currentGameMode == typeof(Training)); }
	}

	public LevelValues levelValues
	{
		get
		{ 
			// Returns null instead of throwing when no mode or no level values are loaded. The
			// level getters, currentTrack, isLoopTrack and levelTrackName rely on this to return
			// their defaults of 0, null, false or empty.
			if (mode == null || mode.levelValues == null)
				return null;
			return mode.levelValues;
		}
	}

	public int levelLaps
	{
		get{ return (levelValues != null) ? levelValues.laps : 0; }
	}

	public List<VehicleAIObj> levelAis
	{
		get{ return (levelValues != null) ? levelValues.ais : null; }
	}

	public float levelCountDownTimer
	{
		// Gives 0 when no level is loaded, which makes HasCountDownTimer return false.
		get{ return (levelValues != null) ? levelValues.countDownTimer : 0; }
	}

	public bool isGameReady
	{
		get{ return m_isGameReady; }
		set{ m_isGameReady = value; }
	}

	public Track currentTrack
	{
		get
		{ 
			if (levelValues == null)
				return null;
			// Looks the track up by the level's scene name. A scene name that is not in
			// tracksByName yields null rather than an exception.
			if (tracksByName.ContainsKey(levelValues.sceneName))
				return tracksByName[levelValues.sceneName];
			return null;
		}
	}

	public bool isLoopTrack
	{
		// Returns false both when no level is loaded and when its scene has no track entry.
		get{ return levelValues != null && currentTrack != null && currentTrack.isLoop; }
	}

	public bool trackHasTunnel
	{
		get{ return levelValues != null && currentTrack != null && currentTrack.hasTunnel; }
	}

	public string levelScoreText
	{
		// Unlike the level getters, levelScoreText and currentReplayData read mode directly and
		// throw if mode is null.
		get{ return mode.levelScore; }
	}

	public string levelTrackName
	{
		get{ return (levelValues == null) ? string.Empty : levelValues.sceneName; }
	}

	public ReplayData currentReplayData
	{
		get{ return mode.replayData; }
		set{ mode.replayData = value; }
	}

	public void SelectCourse (LicenseCourse m_course)
	{
		mode.SelectCourse (m_course);
	}

	/// <summary>
	/// Lisans modu seçildiğinde bu set edilmeli.
	/// </summary>
	/// <param name="m_license">License.</param>
	public void CreateLicenseGame (License m_license, LicenseCourse m_course)
	{
		// Reads mode.modeCore before replacing mode, so a mode, usually one made by CreateMode,
		// must already exist. The new LicenseMode keeps that core, and levelScore is cleared so
		// levelScoreText starts empty for the new race.
		mode = new LicenseMode (mode.modeCore, m_license, m_course);
		mode.levelScore = string.Empty;
		isGameReady = true;
	}

	public void CreateCareerGame (CareerEvent m_event)
	{
		mode = new Career (m_event, mode.modeCore);
		mode.levelScore = string.Empty;
		isGameReady = true;
	}

	/// <summary>
	/// Training yada Arena modları seçilince şu kullanılmalı.
	/// </summary>
	/// <param name="m_track">Track.</param>
	public void CreateNewRegularGame (Track m_track)
	{
		// Picks the mode class from the current core's modeType. For any other type mode is left
		// unchanged, but isGameReady still becomes true.
		if (currentModeCore.modeType.Type.Equals (typeof(Training)))
			mode = new Training (m_track, currentModeCore);
		else if (currentModeCore.modeType.Type.Equals (typeof(Arena)))
			mode = new Arena (m_track, currentModeCore);
		isGameReady = true;
	}

	public void CreateMode (ModeCore m_modeCore)
	{
		// Builds a fresh, unconfigured mode for the core's type. An unknown type leaves mode as it
		// was, and isGameReady is not touched.
		if (m_modeCore.modeType.Type == typeof(Career))
			mode = new Career (m_modeCore);
		else if (m_modeCore.modeType.Type == typeof(Arena))
			mode = new Arena (m_modeCore);
		else if (m_modeCore.modeType.Type == typeof(Training))
			mode = new Training (m_modeCore);
		else if (m_modeCore.modeType.Type == typeof(LicenseMode))
			mode = new LicenseMode (m_modeCore);
	}

	/// <summary>
	/// Reset mode and his settings.
	/// </summary>
	public void Reset ()
	{
		// Replaces mode with a plain Mode instead of setting it to null, so getters that read mode
		// directly still have an object. With levelValues null, the level getters return their
		// defaults. The menu's needed vehicle level and selected season are cleared only when a
		// MenuManager instance exists.
		mode = new Mode ();
		mode.modeCore = null;
		mode.levelValues = null;
		isGameReady = false;

		if (MenuManager.Instance != null) {
			MenuManager.Instance.neededVehicleLevel = 0;
			MenuManager.Instance.selectedSeason = null;
		}
	}

	public bool HasCountDownTimer ()
	{
		// True only for a positive timer. A timer of 0, whether from an untimed level or from no
		// level, means there is no countdown.
		return levelCountDownTimer > 0f;
	}

	///////////////////////
	public UIAtlas FindAtlasOfSprite (string spritename)
	{
		// Searches the atlases in array order and returns the first whose sprite list contains the
		// name. It returns null when no atlas holds the sprite or when no atlases are set.
		if (atlases == null || atlases.Length == 0)
			return null;

		for (int i = 0; i < atlases.Length; i++) {
			var atl = atlases [i];
			if (atl.GetListOfSprites ().Contains (spritename))
				return atl;
		}
		return null;
	}

	public bool CheckWWError (UnityWebRequest www, Custom.DebugType _debugType, bool showMsg = true, bool includeServerError = true)
	{
		// Returns true for any failure: a transport error, with an optional connection message, or
		// an empty body. For a non-empty body, includeServerError decides whether the text is also
		// checked against known server errors, and showMsg is passed on to that check. Otherwise
		// false means the reply is usable.
		if (www.isError)
		{
			if (showMsg)
			{
				if (TopMsgUI.Instance != null)
					TopMsgUI.Instance.Message(TopMsgType.Error, "CONNECTION ERROR", "Please check your internet connection.",null, true);
			}
			Custom.DebugLog("SUNUCUYA ERISIM YOK: " + www.error, _debugType);
			return true;
		}

		// Heç kib veri yokmuş
		if (string.IsNullOrEmpty(www.downloadHandler.text))
		{
			// An empty body counts as a failure but shows no message to the player.
			Custom.DebugLog("SUNUCUDAN BOS CEVAP GELDI!!!", _debugType);
			return true;
		}

		if (includeServerError)
			return CheckServerError(www.downloadHandler.text, _debugType, showMsg);

		return false;
	}

	public bool CheckServerError (string text, Custom.DebugType _debugType, bool showErrMsg = false)
	{
		// Serverda bir sorun var
		if (Strings.serverErrors.Contains(text))
		{
			// The reply text is checked against Strings.serverErrors. A warning is shown only when
			// asked for and when a non-empty message exists for that text, and true is returned in
			// either case.
			string warningmsg = Strings.GetServerErrorMsg(text);

			if (showErrMsg && !string.IsNullOrEmpty(warningmsg))
			{
				if (TopMsgUI.Instance != null)
					TopMsgUI.Instance.Message(TopMsgType.Error, "WARNING", warningmsg, null, true);
			}
			Custom.DebugLog(text, _debugType);
			return true;
		}
		return false;
	}

	public ServerResponse GetServerResponseObj (string text)
	{
		try
		{
			ServerResponse rsp = new ServerResponse ();
			// If the decoded value is not a dictionary, datas is null and TryGetValue throws. That
			// exception, and any parse failure, is logged and turns into a null return, so callers
			// must null-check. A key that is missing leaves data or token null.
			var datas = Json.decode(text) as Dictionary<string,object>;

			object data;
			if (datas.TryGetValue("data", out data))
				rsp.data = data as Dictionary<string,object>;

			object token;
			if (datas.TryGetValue("token", out token))
				rsp.token = token as string;

			return rsp;
		}
		catch (Exception ex)
		{
			Custom.DebugLog("SUNUCU CEVABINI ALIRKEN HATA OLUŞTU: " + ex, Custom.DebugType.None);
			return null;
		}
	}

	/// <summary>
	/// First requires the token to pass CheckToken against serverSignature, then requires data's
	/// "bundle" value to equal the app identifier that AssetsInit stored in bundle. It expects
	/// _serverResponse and its data to be non-null; GetServerResponseObj leaves data null when the
	/// reply had no "data" object.
	/// </summary>
	public bool CheckServerHandshake (ref ServerResponse _serverResponse, Custom.DebugType _debugType = Custom.DebugType.None)
	{
		// güvenlik ve bundle kontrolü
		if (!_serverResponse.CheckToken(serverSignature))
		{
			Custom.DebugLog("HATALI TOKEN GELDİ", _debugType);
			return false;
		}

		var data = _serverResponse.data;
		object dataBundle;
		if (data.TryGetValue ("bundle", out dataBundle))
		{
			string serverBundle = dataBundle as string;
			if (serverBundle != bundle)
			{
				Custom.DebugLog("BUNDLE HATALI", _debugType);
				return false;
			}
		} else {
			Custom.DebugLog("BUNDLE BOŞ", _debugType);
			return false;
		}

		return true;
	}

	// Eski demo modundan kalma :d
	public void SetDemoMode ()
	{
		
	}
}

/// <summary>
/// Root of the serialized settings: the tuning values, the default user options and the asset
/// databases that GameSettings reads through its shortcut properties.
/// </summary>
[Serializable]
public class AllSettings
{
	public GameSetter gameSettings;

	public UserOptions options;

	public AssetsDB assets = new AssetsDB();
}

[Serializable]
public class MissionMoney
{
    public MissionType type;
    public int money;
}

[Serializable]
public class AssetsDB
{
	public VehicleDB vehicleDB;
    public TrackDB trackDB;

    public ModeDB modeDB;
    public CareerDB careerDB;
    public DailyRewardsDB dailyRewardsDB;
    public AchievementsDB achievementsDB;
    public LicenseDB licenseDB;

    //Atlaslar
    public UIAtlas[] atlases = new UIAtlas[3];
}

[Serializable]
public class GameSetter
{
    /// <summary>
    /// Unity does not serialize readonly fields, so the readonly values below always come from
    /// these initializers. The plain public fields can be overridden by serialized data.
    /// </summary>
    [Tooltip("Skorların senkronizasyon aralığı (sn)")]
    public readonly int servicesSyncTime = 864000; // 10 gün
    public readonly int checkChallengeServerTime = 60; // 1 dk
    public readonly int friendSyncTime = 1296000; // 15 gün
    public readonly int houseAdCheckTime = 3600;
    public readonly int inviteFriendTime = 2592000; // 30 gün  
    public readonly int serverSyncTime = 60; // 1 dk
    public int challengerGamesLimit = 10;

	[Tooltip("Sunucudaki veritabanı id.")]
	public int serverId = 7;

	/// <summary>
	/// CheckServerHandshake compares response tokens against this value, reading it through
	/// GameSettings.serverSignature.
	/// </summary>
	public readonly string serverSignature = "YOUR_SERVER_SIGNATURE";
	public readonly string purchaseVerifyServerSignature = "YOUR_PURCHASE_VERIFY_SERVER_SIGNATURE";

	public bool _debug;
	public string appVersion;

	public string analyticsProfileId = "YOUR_ANALYTICS_PROFILE_ID";
	public string analyticsAppName = "Rally Racer Unlocked";

	public int defaultMoney = 36000;
	public int defaultGold = 0;
	public string defaultVehicle = "SubaruXV";

	public readonly float minTiltSens = 3f;
	public readonly float maxTiltSens = 8f;

	public readonly float minSteeringSens = 0.4f;
	public readonly float maxSteeringSens = 3f;

	/// <summary>
	/// Time trial'da kaç kez yarışırsa money kazanacağı.
	/// </summary>
	[Header("_Time Trial Modu_")]
	[Tooltip("Tur başına kazanacağı para")]
	public int trialMoneyPerLap = 1000;

	/// <summary>
	/// Time trial'da ilk sıra için kazandırılacak miktar.
	/// </summary>
	public int moneyForFirstPosition;

	/// <summary>
	/// Her bir drift ünitesi için kazandırılacak miktar.
	/// </summary>
	public float moneyPerDrift = 0.1f;

	/// <summary>
	/// Her bir checkpoint için kazandırılacak miktar.
	/// </summary>
	public float moneyPerCheckpoint = 100;

	[Tooltip("Time trial'da yaptığı yüksek skor için kazanacağı para")]
	public int trialHiScoreMoney = 1500;

	public int revivePrice = 6000;

	public int perfectLimit = 100;
	public int excellentLimit = 200;
	public int outstandingLimit = 300;

	public int inviteFriendCount = 5;
	public int inviteFriendMoney = 1000;

	public int waypointTimePrice = 100;

	public int coinsPerInvite = 5000;

	public int rateMoney = 5000;
}
