/*
 * Gives the scene component a flat set of read-only shortcuts into the serialized AllSettings
 * tree: asset databases, tuning values and default options. It also runs the one-time setup of
 * those databases. AssetsInit must run before track, mode, vehicle, career or license data is
 * used. It stores the app identifier in bundle, which GameBase's handshake compares against,
 * initializes each database and gathers the distinct leaderboard ids of all tracks. GS_Init
 * separately initializes the achievements database. Most shortcuts dereference allSettings and its
 * parts without null checks, while dailyRewards and GetVehicles return empty lists instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameSettings : MonoBehaviour
{
	[HideInInspector]
	public string bundle;

    /// <summary>
    /// Android telefon boyutu
    /// </summary>
    [HideInInspector]
    public Resolutions resolution;

    //Tüm modların , arabaların database settingleri.
    [SerializeField]
	public AllSettings allSettings;

	/// <summary>
	/// Static, so AssetsInit does its work only once per run, even with several instances. Only the
	/// first instance to call it gets bundle and leaderboardsId filled.
	/// </summary>
	private static bool isInit = false;

	/// <summary>
	/// AssetsInit fills this in track order, adding each non-empty leaderboard id once.
	/// </summary>
	public List<string> leaderboardsId = new List<string>();

	/// <summary>
	/// readonly fixes the list reference, not its contents.
	/// </summary>
	public readonly List<string> loginScenes = new List<string>{ "Intro", "Menu" };

	/////////////////////////////
	public CareerDB careerDB{get{return allSettings.assets.careerDB;}}
	public TrackDB trackDB{get{return allSettings.assets.trackDB;}}
	public VehicleDB vehicleDB{get{return allSettings.assets.vehicleDB;}}
	public ModeDB modeDB{get{return allSettings.assets.modeDB;}}
	public AchievementsDB achievementsDB{get{return allSettings.assets.achievementsDB;}}
	public DailyRewardsDB dailyRewardsDB{get{return allSettings.assets.dailyRewardsDB;}}
	public LicenseDB licenseDB{ get{ return allSettings.assets.licenseDB; }}
    
    public UIAtlas[] atlases
	{
        get
		{
            return allSettings.assets.atlases;
        }
    }

	/// <summary>
	/// Oyundaki tüm pist isimleri ile birlikte bulunan sözlük.
	/// </summary>
	/// <value>The tracks by name.</value>
	public Dictionary<string, Track> tracksByName{ get{ return trackDB.tracksByName; } }

	/// <summary>
	/// Oyundaki pistler.
	/// </summary>
	/// <value>The tracks.</value>
	public Track[] tracks{get{ return trackDB.tracks;}}

	/// <summary>
	/// Oyundaki modlar.
	/// </summary>
	/// <value>The modes.</value>
	public ModeCore[] modes{get{ return modeDB.modes.ToArray();}}

	/// <summary>
	/// Oyundaki AI'daki tüm araçlar.
	/// </summary>
	/// <value>The ai vehicles.</value>
	public VehicleAIObj[] aiVehicles{get{ return vehicleDB.aiVehicles; } }

	/// <summary>
	/// Career modundaki "season" lar
	/// </summary>
	/// <value>The seasons.</value>
	public Season[] seasons{get{ return careerDB.m_seasons; }}

	/// <summary>
	/// Oyundaki License modundaki sınıflarının listesi.
	/// </summary>
	/// <value>The licenses.</value>
	public Dictionary<VehicleClass, License> licensesByClass{ get{ return licenseDB.licensesByClass; } }

	/// <summary>
	/// The daily rewards list.
	/// </summary>
	/// <value>The daily rewards.</value>
	public List<DailyReward> dailyRewards
	{ 
		get
		{
			// Returns a new empty list instead of null when the database is missing, so callers
			// can iterate without a check. Items added to that list are not kept.
			if (dailyRewardsDB == null)
				return new List<DailyReward> ();

			return dailyRewardsDB.dailyRewards; 
		} 
	}

	public UserOptions defaultOptions{get{return allSettings.options;}}
	public bool _debug{get{ return allSettings.gameSettings._debug;}}
	public int servicesSyncTime{get{ return allSettings.gameSettings.servicesSyncTime;}}
	public int friendSyncTime{get{ return allSettings.gameSettings.friendSyncTime;}}
	public int inviteFriendTime{get{ return allSettings.gameSettings.inviteFriendTime;}}
	public int serverSyncTime{get{ return allSettings.gameSettings.serverSyncTime;}}
	public int checkChallengeServerTime{get{ return allSettings.gameSettings.checkChallengeServerTime;}}
	public int houseAdCheckTime{get{ return allSettings.gameSettings.houseAdCheckTime;}}
	public string serverSignature{get{ return allSettings.gameSettings.serverSignature;}}
	public string purchaseVerifyServerSignature{get{ return allSettings.gameSettings.purchaseVerifyServerSignature; }}
	public string appVersion{get{ return allSettings.gameSettings.appVersion;}}
	public int serverId{get{ return allSettings.gameSettings.serverId;}}
	public string analyticsProfileId{get{ return allSettings.gameSettings.analyticsProfileId;}}
	public string analyticsAppName{get{ return allSettings.gameSettings.analyticsAppName;}}
	public int defaultMoney{get{ return allSettings.gameSettings.defaultMoney;}}
	public int defaultGold { get{ return allSettings.gameSettings.defaultGold; } }

	public string defaultVehicle{get{ return allSettings.gameSettings.defaultVehicle;}}

	/// <summary>
	/// The default* getters read allSettings.options, while the min and max limits come from
	/// GameSetter.
	/// </summary>
	public float defaultTiltSens{get{ return defaultOptions.tiltSens;}}

	public float minTiltSens{get{ return allSettings.gameSettings.minTiltSens;}}

	public float maxTiltSens{get{ return allSettings.gameSettings.maxTiltSens;}}

	public float defaultSteeringSens{get{ return defaultOptions.steeringSens;}}

	public float minSteeringSens{get{ return allSettings.gameSettings.minSteeringSens;}}

	public float maxSteeringSens{get{ return allSettings.gameSettings.maxSteeringSens;}}

	public float defaultVolume{get{ return defaultOptions.volume; }}

	public Control defaultControl{get{return defaultOptions.ctrl;}}

	public int defaultCamera{get{return defaultOptions.currentCamInd;}}

	public int trialMoneyPerLap { get { return allSettings.gameSettings.trialMoneyPerLap; } }

	public int moneyForFirstPosition{get{ return allSettings.gameSettings.moneyForFirstPosition;}}

	public float moneyPerDrift{get{ return allSettings.gameSettings.moneyPerDrift;}}

	public float moneyPerCheckpoint { get { return allSettings.gameSettings.moneyPerCheckpoint; } }

	public int perfectLimit { get { return allSettings.gameSettings.perfectLimit; } }

	public int excellentLimit { get { return allSettings.gameSettings.excellentLimit; } }

	public int outstandingLimit { get { return allSettings.gameSettings.outstandingLimit; } }

	public int inviteFriendCount{ get { return allSettings.gameSettings.inviteFriendCount; } }

	public int inviteFriendMoney { get { return allSettings.gameSettings.inviteFriendMoney; } }

	public int waypointTimePrice{ get{ return allSettings.gameSettings.waypointTimePrice; } }

	///////////////////////////////
	public int coinsPerInvite{get{ return allSettings.gameSettings.coinsPerInvite; }}

	public int rateMoney{ get { return allSettings.gameSettings.rateMoney; } }

	///////////////////////////////

	public void AssetsInit()
	{
        // The guard is set before any work is done, so if one of the Init calls throws, later
        // calls do not retry.
        if (isInit) return;
        isInit = true;

		// CheckServerHandshake compares the server's bundle value with this field, so AssetsInit
		// needs to run before any handshake.
		bundle = Application.identifier;

		// A missing mode, vehicle or track database is logged as an error. A missing career or
		// license database is skipped without a log.
		if (modeDB != null)
			modeDB.Init();
		else
			Debug.LogError("modeDB BULUNAMADI");

		if (vehicleDB != null)
			vehicleDB.Init();
		else
			Debug.LogError("vehicleDB BULUNAMADI");

		if (trackDB != null)
		{
			trackDB.Init();

			// Collects leaderboard ids from every track, skipping empty ids and ids already added.
			// For example, two tracks that share an id add it once.
			for (int x = 0; x < trackDB.tracks.Length; x++) 
			{
				foreach (var lb in trackDB.tracks [x].leaderboards) 
				{
					if (!string.IsNullOrEmpty (lb.leaderboardId) && !leaderboardsId.Contains (lb.leaderboardId))
						leaderboardsId.Add (lb.leaderboardId);
				}
				
			}
		}
		else
			Debug.LogError("trackDB BULUNAMADI");

		if (careerDB != null)
			careerDB.Init();

		if (licenseDB != null)
			licenseDB.Init();
	}

	public void GS_Init ()
	{
        // isGsInited belongs to the instance, unlike the static isInit, so each GameSettings
        // instance initializes achievements on its own first call.
        if (isGsInited) return;
        isGsInited = true;

		if (achievementsDB != null)
			achievementsDB.Init();
		else
			Debug.LogError("achievementsDB BULUNAMADI");
	}

    private bool isGsInited = false;
    
    public List<Vehicle> GetVehicles()
	{
		if (vehicleDB == null)
			return new List<Vehicle> ();
		// Calls Prepare on the vehicle database every time before returning vehicleList.
		vehicleDB.Prepare();
		return vehicleDB.vehicleList;
	}

	public List<License> licenses
	{
		// Unlike dailyRewards, this throws when licenseDB is null.
		get{ return licenseDB.licenses; }
	}
}
