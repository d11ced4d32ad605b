/*
 * Runs one driving level for whichever game mode GameManager reports: Career, Training, Arena or a
 * license course. Awake finds the license manager, then PrepareModeGame builds the scene in a
 * fixed order: waypoints, spawn points, player, camera, AIs, and finally GameReady. Each frame,
 * Update sends control to a mode-specific update, and FixedUpdate ticks the vehicles and a drift
 * state machine that turns sustained drifting into points. Every state change goes through
 * ChangeLevelState. It runs the start or game-over logic, stores the state and broadcasts it
 * through Delegates.OnLevelStateChanged. Rewards, leaderboard scores and achievements are settled
 * at game over, or in OnLicenseFinished and OnLicenseFailed for license courses. The shared state
 * all of this reads and writes is the RuntimeStat in stat, the player component, the ais list and
 * the trackers used for ranking.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelManager : LevelUIs
{
    /// <summary>
    /// Static handle assigned in Awake; the most recently awakened LevelManager is the one it
    /// points to.
    /// </summary>
    public static LevelManager Instance;
    [Space(10)]
    [Header("===== LEVEL MANAGER ==============================================================")]
    [Space(5)]
    public LevelState levelState;
    [HideInInspector]
    public VehicleCamera vehicleCameraController;

    [Space(5)]
    [Header("____ COMPONENTS _________________________________________________________________")]
    public RuntimeStat stat = new RuntimeStat();
    public PlayerComponent player = new PlayerComponent();
    [HideInInspector]
    public PlayerComponent ghost = new PlayerComponent();
    [HideInInspector]
    public List<AIComponent> ais = new List<AIComponent>();
    [HideInInspector]
    public UserVehicle userVehicle = new UserVehicle();
    [HideInInspector]
    public List<VehicleComponent> orderedTrackers = new List<VehicleComponent>();
    /// <summary>
    /// Vehicles ranked against each other; the player is added in GameReady and AIs in SpawnAIs,
    /// both only for Classic missions, and Contains checks keep a vehicle from being added twice.
    /// </summary>
    private List<VehicleComponent> trackers = new List<VehicleComponent>();
    /// <summary>
    /// Filled by CacheSpawnpoints; entries are removed with Pop, so each spawn point is handed out
    /// at most once per cache.
    /// </summary>
    private BetterList<Transform> m_spawnpoints = new BetterList<Transform>();
    /// <summary>
    /// In license mode this is the license manager's own list (null if there is no license
    /// manager), so Pop calls made through it, such as in SpawnAIs, consume that list instead of
    /// m_spawnpoints.
    /// </summary>
    private BetterList<Transform> spawnpoints
    {
        get
        {
            if (gameMode == typeof(LicenseMode))
            {
                if (licenseManager != null)
                    return licenseManager.spawnpoints;
                else
                    return null;
            }
            else
            {
                return m_spawnpoints;
            }
        }
    }

    [Space(5)]
    [Header("____ ARENA ______________________________________________________________________")]
    private Transform[] arenaCheckpointSpawns;
    [SerializeField]
    private Transform checkpointFirstPos;
    public Transform checkpointObj;
    /// <summary>
    /// False until the player object exists, whatever the crashed flag says.
    /// </summary>
    public bool playerCrashed
    {
        get
        {
            return player.self != null && player.crashed;
        }
    }

    [Space(5)]
    [Header("____ LEVEL OBJECTS  ____________________________________________________________________")]
    [SerializeField]
    private GameObject cupObj;
    public Vehicle vehicle
    {
        get
        {
            return player.vehicle;
        }
    }
    [SerializeField]
    private GameObject sunshine;
    Cup3D m_cup;
    /// <summary>
    /// Looks up the Cup3D component once and caches it; null while cupObj is unset.
    /// </summary>
    Cup3D cup3D
    {
        get
        {
            if (cupObj == null) return null;
            if (m_cup == null) m_cup = cupObj.GetComponent<Cup3D>();
            return m_cup;
        }
    }

    /// <summary>
    /// Reflects whether AI entries are configured for the mode, not whether any were spawned, which
    /// is why callers also check ais.Count.
    /// </summary>
    private bool hasAIs
    {
        get
        {
            if (gameMode == typeof(LicenseMode))
                return licenseManager.licenseAIs.Count != 0;
            return GameManager.Instance.levelAis.Count != 0;
        }
    }

    /// <summary>
    /// Falls back to the first waypoint before the player exists; both paths index waypoints, so
    /// CacheWaypoints must have filled it.
    /// </summary>
    public Transform currentWaypoint
    {
        get
        {
            if (player.self == null)
                return waypoints[0];
            return GetWaypoint(player.currentWaypointInd);
        }
    }

    /// <summary>
    /// True only once a drift has lasted startDriftDuration; FixedUpdate sets it and Drifting adds
    /// points while it holds.
    /// </summary>
    [HideInInspector]
    public bool isDrifting;

    /// <summary>
    /// Time.time of the last fixed step with a confirmed drift; endDriftDuration is measured from
    /// it.
    /// </summary>
    private float lastDriftTime;
    private bool driftStarted;
    [Space(5)]
    [Header("____ DRIFT ____________________________________________________________________________")]
    [SerializeField]private float startDriftDuration = 0.5f;
    /// <summary>
    /// Grace period after the vehicle stops drifting; if drifting resumes within it, the same drift
    /// continues and keeps its points.
    /// </summary>
    [SerializeField]private float endDriftDuration = 1.3f;
    /// <summary>
    /// Sums Time.deltaTime toward startDriftDuration; DriftFailed sets it to -1, so after a failure
    /// the next drift needs 0.5 + 1 = 1.5 s before it counts.
    /// </summary>
    private float driftStartCounter;

    /// <summary>
    /// Multiplier applied to AI speed in Career Classic races: 0.5 while the player is refreshing,
    /// back to 1 once six seconds pass without a refresh.
    /// </summary>
    private float refreshCarpan = 1f;
    private float lastRefresh;

    public bool replayExists;

    public Type gameMode { get { return GameManager.Instance.currentGameMode; } }
    public int lapCount { get { return GameManager.Instance.levelLaps; } }
    private float countDownTimerStartVal { get { return GameManager.Instance.levelCountDownTimer; } }
    private bool vehicleDrifting { get { return vehicleController.isDrifting; } }
    public bool driftFailed { get { return vehicleController.driftFailed; } }

    /// <summary>
    /// Timeout still counts as playing, so stats, checkpoints and signs keep working while the car
    /// rolls to a stop.
    /// </summary>
    public bool isPlayingState { get { return levelState.Equals(LevelState.Started) || levelState.Equals(LevelState.Timeout); } }

    public VehicleController vehicleController { get { return player.vehicleController; } }
    public VehicleVisualsFX vehicleFx { get { return player.vehicleFx; } }
    public VehicleTireEffects vehicleTireFx { get { return player.vehicleTireFx; } }
    public VehicleAudioController vehicleAudioController { get { return player.vehicleAudioController; } }

    public Transform playerTransform { get { return player.m_transform; } }
    public LicenseCourseObj currentCourseObj { get { return licenseManager.currentCourseObj; } }
    public LicenseCourseObj[] currentCourseObjs { get { return licenseManager.courseObjs; } }

    private float targetScore { get { return GameManager.Instance.levelValues.GetTargetScore(); } }
    public MissionType missionType { get { return GameManager.Instance.levelValues.missionType; } }
    public float goldScore { get { return GameManager.Instance.levelValues.goldCup.score; } }
    public float silverScore { get { return GameManager.Instance.levelValues.silverCup.score; } }
    public float bronzeScore { get { return GameManager.Instance.levelValues.bronzeCup.score; } }

    public bool wonGoldCup { get { return stat.WonGoldCup; } }
    public bool wonSilverCup { get { return stat.WonSilverCup; } }
    public bool wonBronzeCup { get { return stat.WonBronzeCup; } }

    LicenseCourse currentCourse { get { return GameManager.Instance.currentLicenseCourse; } }

    /// <summary>
    /// The null checks let UI read these getters safely; stat is created in the field initializer
    /// and replaced by SetStats.
    /// </summary>
    public float currentRank { get { return stat == null ? 0f : stat.rank; } }
    /// <summary>
    /// The player plus one per spawned AI, e.g. 5 AIs give 6.
    /// </summary>
    public int totalRank { get { return ais.Count + 1; } }
    public float totalTime { get { return stat == null ? 0f : stat.lapTimer; } }
    /// <summary>
    /// Rounded to a whole second for display, e.g. 5.4 shows as 5.
    /// </summary>
    public float countDownTimer { get { return stat == null ? 0f : Mathf.Round(stat.countDownTimer); } }
    /// <summary>
    /// Best stored score for this mission type on the current track's scene.
    /// </summary>
    public float bestScore { get { return GameManager.Instance.statics.GetBestScore(missionType, GameManager.Instance.currentTrack.sceneName); } }
    public int totalCheckpoints { get { return stat == null ? 0 : stat.totalCheckpoints; } }
    public float totalDrift { get { return stat == null ? 0f : stat.drift; } }
    public int levelMoney { get { return stat == null ? 0 : stat.money; } }

    /// <summary>
    /// Drives the player's tire, visual and audio effects by hand every frame, before any mode
    /// logic and regardless of demo or level state.
    /// </summary>
    private void PlayerCompUpdate()
    {
        if (player.vehicleTireFx != null)
            player.vehicleTireFx.CustomUpdate();
        if (player.vehicleFx != null)
            player.vehicleFx.CustomUpdate();
        if (player.vehicleAudioController != null)
            player.vehicleAudioController.CustomUpdate();
    }
    /// <summary>
    /// Arena flow: when the countdown reaches zero during play, the level enters Timeout. Once the
    /// car has nearly stopped, the player gets a continue offer if canContinuePlaying allows one,
    /// and otherwise the level ends. While Timeout is pending, the method returns early, so
    /// player.Update and stat.Update are skipped.
    /// </summary>
    private void ArenaUpdate()
    {
        if (stat.countDownTimer <= 0 && levelState == LevelState.Started)
        {
            AudioController.Instance.TimeAlert(false);
            ChangeLevelState(LevelState.Timeout);
            return;
        }
        else if (levelState == LevelState.Timeout && !timeUp)
        {
            // The car was slowed by SlowDownCar when Timeout began; the decision waits until its
            // speed drops below 1.
            if (vehicleController.currentVelocityMagnitude < 1)
            {
                AudioController.Instance.TimeAlert(false);
                // Continue is offered only while timeUp is false, so this branch runs once per
                // timeout rather than every frame.
                if (canContinuePlaying)
                {
                    AudioController.Instance.DecreaseLevelSoundtrackVolume(true);
                    AudioController.Instance.TimeUp(true);
                    TimeUp(true);
                }
                else
                {
                    ChangeLevelState(LevelState.GameOver);
                }
            }
            return;
        }
        else if (levelState == LevelState.Started && stat.countDownTimer < 6)
        {
            AudioController.Instance.TimeAlert(true);
        }
        player.Update(isPlayingState);

        if (isPlayingState)
        {
            stat.Update();
            stat.distance = player.totalDistance;
        }

    }
    /// <summary>
    /// Runs only during play: checks the time-limit failure rule, then ticks the ghost replay and
    /// the player's waypoint tracker, which are updated manually here rather than by their own
    /// Update.
    /// </summary>
    private void LicenseUpdate()
    {
        if (isPlayingState)
        {
            CheckLicenseState();
            stat.Update();
            stat.distance = player.totalDistance;

            if (ghost.exists && ghost.replayer != null && ghost.replayer.enabled && ghost.self.activeInHierarchy)
            {
                ghost.replayer.CustomUpdate();
            }

            if (player.waypointProgressTracker != null && player.waypointProgressTracker.enabled)
            {
                player.waypointProgressTracker.CustomUpdate();
            }
        }
    }
    /// <summary>
    /// AIs keep updating through Started, Timeout and GameOver, so they keep driving after the
    /// player finishes. Position tracking and speed balancing run only in Classic races while
    /// Started.
    /// </summary>
    private void CareerUpdate()
    {
        if (hasAIs && ais.Count != 0)
        {
            if (levelState == LevelState.Started || levelState == LevelState.GameOver || levelState == LevelState.Timeout)
            {
                for (int i = 0; i < ais.Count; i++)
                {
                    // AI position is calculated only in Classic races during play; in other states
                    // Update still runs but without ranking data.
                    ais[i].calculatePosition = (missionType == MissionType.Classic && levelState == LevelState.Started);
                    ais[i].Update(levelState == LevelState.Started);
                }
            }
        }
        if (player.self != null)
        {
            player.calculatePosition = (levelState == LevelState.Started && missionType == MissionType.Classic);
            player.Update(levelState == LevelState.Started);
        }
        if (levelState == LevelState.Started && missionType == MissionType.Classic)
        {
            // A refresh halves every AI's speed multiplier; it stays halved until six seconds
            // after the last frame the player was refreshing.
            if (player.isRefreshing)
            {
                refreshCarpan = .5f;
                lastRefresh = Time.time;
            }
            else
            {
                if ((lastRefresh + 6) < Time.time)
                    refreshCarpan = 1f;
            }
            // Ranks must be fresh before the comparison below, which reads stat.rank and each
            // ai.rank.
            Ranking();
            for (int i = 0; i < ais.Count; i++)
            {
                AIComponent ai = ais[i];
                // A lower rank number means further ahead, so an AI ahead of the player is slowed.
                // Example: with the player 3rd, the 1st-place AI gets 0.85 (0.425 during a
                // refresh) and the 4th-place AI gets 1.
                if (stat.rank > ai.rank)
                {
                    ai.aiController.hizCarpan = 0.85f * refreshCarpan;
                }
                else
                {
                    ai.aiController.hizCarpan = refreshCarpan;
                }
            }
        }
        if (levelState == LevelState.Started)
        {
            stat.Update();
            stat.distance = player.totalDistance;
        }

    }
    /// <summary>
    /// The player updates with position tracking off. Once lapTimer passes the target score,
    /// recording stops and is cleared, the replayer is disabled and GameManager gets a new
    /// ReplayData.
    /// </summary>
    private void TrainingUpdate()
    {
        if (player.self != null)
        {
            player.calculatePosition = false;
            player.Update(levelState == LevelState.Started);
        }
        if (levelState == LevelState.Started)
        {
            stat.Update();
            stat.distance = player.totalDistance;
            if (player.recorder.isRecording && stat.lapTimer > stat.targetScore)
            {
                player.recorder.StopAndClear();
                player.replayer.enabled = false;
                GameManager.Instance.currentReplayData = new ReplayData();
            }
        }
    }
    /// <summary>
    /// Replay mode: every vehicle is updated with its playing flag false and the player's position
    /// tracking off.
    /// </summary>
    private void PlayerDemoUpdate()
    {
        player.calculatePosition = false;
        player.Update(false);
        for (int i = 0; i < ais.Count; i++)
        {
            ais[i].Update(false);
        }
    }

    /// <summary>
    /// A demo (replay) takes precedence over the game mode; otherwise the branch is picked by
    /// comparing gameMode with each mode type.
    /// </summary>
    private void Update()
    {
        PlayerCompUpdate();
        if (player.demo)
            PlayerDemoUpdate();
        else if (gameMode == typeof(Arena))
            ArenaUpdate();
        else if (gameMode == typeof(LicenseMode))
            LicenseUpdate();
        else if (gameMode == typeof(Career))
            CareerUpdate();
        else if (gameMode == typeof(Training))
            TrainingUpdate();
        // Runtime achievements are checked every frame of real play, using the current lap time.
        if (levelState == LevelState.Started && !player.demo)
            CheckAchievements(AchievementCheckTime.Runtime, stat.lapTimer);
    }
    /// <summary>
    /// Physics step for the player and AIs, then drift detection. AIFixedUpdate runs even for an AI
    /// without a vehicle controller. Leaving the playing states ends an active drift through
    /// DriftEnded so its points are banked.
    /// </summary>
    private void FixedUpdate()
    {
        player.FixedUpdate();
        if (ais.Count != 0)
        {
            for (int i = 0; i < ais.Count; i++)
            {
                if (ais[i].vehicleController != null)
                    ais[i].FixedUpdate();
                ais[i].AIFixedUpdate();
            }
        }
        if (!isPlayingState)
        {
            if (isDrifting)
            {
                isDrifting = false;
                DriftEnded();
            }
            return;
        }
        // A failed drift is cancelled before detection, so the current step adds no points.
        if (isDrifting && driftFailed)
        {
            DriftFailed();
            return;
        }
        // Start phase: inside FixedUpdate, Time.deltaTime is the fixed step, so with 0.02 s steps
        // it takes 25 steps of drifting to reach 0.5 s. Until then isDrifting stays false and the
        // drift sound is kept off.
        if (vehicleDrifting)
        {
            if (!driftStarted)
            {
                driftStartCounter += Time.deltaTime;
                if (driftStartCounter >= startDriftDuration)
                {
                    isDrifting = true;
                    driftStarted = true;
                    driftStartCounter = 0;
                }
                else
                {
                    AudioController.Instance.Drifting(false);
                    isDrifting = false;
                    driftStarted = false;
                }
            }
            else
            {

                // After the start phase, each drifting step only refreshes lastDriftTime, pushing
                // back the end of the grace period.
                driftStarted = true;
                lastDriftTime = Time.time;
                isDrifting = true;
            }
        }
        else
        {
            // Points stop as soon as the vehicle stops drifting, but the drift is banked only
            // after endDriftDuration. Example: drifting stops at t=10.0; if it resumes at 10.8,
            // the same drift continues; otherwise DriftEnded runs on the first step after 11.3.
            if (driftStarted)
            {
                isDrifting = false;
                AudioController.Instance.Drifting(false);
                if (lastDriftTime + endDriftDuration < Time.time)
                {
                    DriftEnded();
                }
            }

        }
        if (isDrifting)
        {
            Drifting();
        }
    }

    /// <summary>
    /// Adds the vehicle spec's driftPoint once per fixed step, so points grow with step count.
    /// Example: driftPoint 2 at 0.02 s steps gives 100 points per second. License mode and demos
    /// score nothing.
    /// </summary>
    private void Drifting()
    {
        if (player.self != null)
        {
            if (!player.demo)
            {
                if (gameMode != typeof(LicenseMode))
                {
                    stat.runtimeDrift += vehicle.currentSpec.technicSpec.driftPoint;
                    driftUI.SetDriftPoint(stat.runtimeDrift);
                }
            }
        }
    }
    /// <summary>
    /// Banks the drift: checks the drift prize, tells the UI, adds runtimeDrift to the total,
    /// clears it and resets the start phase. A drift that has failed is passed to DriftFailed
    /// instead, so its points are dropped.
    /// </summary>
    private void DriftEnded()
    {
        if (player.self != null)
        {
            if (!player.demo)
            {
                if (gameMode != typeof(LicenseMode))
                {
                    if (driftFailed)
                    {
                        DriftFailed();
                        return;
                    }
                    AudioController.Instance.Drifting(false);
                    driftStartCounter = 0;
                    driftStarted = false;
                    stat.CheckDriftPrize();
                    driftUI.DriftEnded();
                    if (!driftFailed)
                        stat.drift += stat.runtimeDrift;
                    stat.runtimeDrift = 0f;
                }
            }
        }
    }
    /// <summary>
    /// Drops the running drift's points, cancels the drift prize, and sets the start counter to -1
    /// so the next drift needs an extra second before it counts.
    /// </summary>
    private void DriftFailed()
    {
        if (player.self != null)
        {
            if (!player.demo)
            {
                if (gameMode != typeof(LicenseMode))
                {
                    stat.wonDriftPrize = false;
                    AudioController.Instance.Drifting(false);
                    driftStartCounter = -1f;
                    driftStarted = false;
                    isDrifting = false;
                    driftUI.DriftFailed();
                    stat.runtimeDrift = 0f;
                }
            }
        }
    }

    /// <summary>
    /// The time scale is reset because pausing sets it to 0. The license manager object is found
    /// and deactivated here, and PrepareModeGame reactivates it only in license mode; achievement
    /// lists are built after mode setup.
    /// </summary>
    private void Awake()
    {
        Time.timeScale = 1f;
        Instance = this;
        levelState = LevelState.Initialize;
        InitUI();

        GameObject licenseManagerObj = GameObject.FindGameObjectWithTag("LicenseManager");
        if (licenseManagerObj != null)
        {
            licenseManager = licenseManagerObj.GetComponent<LicenseManager>();
            licenseManagerObj.SetActive(false);
        }
        PrepareModeGame();
        PrepareAchievements();
    }

    /// <summary>
    /// The sunshine object is enabled only at high graphics quality.
    /// </summary>
    private void DoQualitySettings()
    {
        if (sunshine != null)
            sunshine.SetActive(GameManager.Instance.options.graphicQuality == GraphicQuality.HIGH);
    }

    /// <summary>
    /// Builds the level for the current mode. In license mode, GameReady is not called here; the
    /// course detail is shown, and GameReady runs later once a course is picked through
    /// SpawnLicensePlayer or SelectAndWatchDemo. Without a license manager, license setup stops
    /// early and skips the quality, replay camera and sign setup below.
    /// </summary>
    private void PrepareModeGame()
    {
        if (gameMode == typeof(LicenseMode))
        {
            //License
            CacheWaypoints();
            // License courses use the course's own vehicle rather than the user's current car.
            player.vehicle = GameManager.Instance.GetVehicleById(GameManager.Instance.currentLicenseCourse.vehicleId);

            if (licenseManager != null)
            {
                licenseManager.gameObject.SetActive(true);
                licenseManager.Set(licenseUIManager);
            }
            else
            {
                Custom.LogError(lisansManagerYok);
                return;
            }
            player.spawnpoint = licenseManager.spawnpoint;
            SpawnPlayer();
            licenseManager.ShowCourseDetail();
            SetCamera();
            try
            {
                // Analytics errors are swallowed. The course label is 1-based, e.g. index 0 of
                // license "X" reports "X-1".
                FirebaseManager.Instance.LicenseStarted(GameManager.Instance.currentLicense.licenseName, string.Format("{0}-{1}", GameManager.Instance.currentLicense.licenseName, GameManager.Instance.currentLicenseCourse.index + 1));
            }
            catch
            {
            }
        }
        else if (gameMode == typeof(Career))
        {
            //Career
            CacheWaypoints();
            // CacheSpawnpoints also assigns player.spawnpoint, so it must come before SpawnPlayer.
            CacheSpawnpoints();
            FindPlayer();
            SpawnPlayer();
            SetCamera();
            // AIs spawn after the player has taken its spawn point from the same list.
            SpawnAIs();
            GameReady();
            ShowCounter(false);
        }
        else if (gameMode == typeof(Training))
        {
            //Training
            CacheWaypoints();
            CacheSpawnpoints();
            FindPlayer();
            SpawnPlayer();
            SetCamera();
            GameReady();
            ShowCounter(false);
        }
        else if (gameMode == typeof(Arena))
        {
            try
            {
                // Requested early because canContinuePlaying later reads AdManager's
                // willShowRewardedVideo when time runs out.
                AdManager.Instance.RequestRewardedVideo(); //reklam video
            }
            catch
            {
            }
            //Arena
            CacheArenaCheckSpawnpoints();
            CacheSpawnpoints();
            FindPlayer();
            SpawnPlayer();
            SetCamera();
            SpawnCheckpoint();
            GameReady();
            ShowCounter(false);
        }
        DoQualitySettings();
        CacheReplayCamPoints();
        CacheSigns();
        try
        {
            AdManager.Instance.RequestInterstitial(LevelState.Initialize); //reklam video
        }
        catch
        {
        }
        if (gameMode != typeof(LicenseMode))
        {
            try
            {
                // Both lookups are wrapped so a missing vehicle or analytics error cannot stop
                // level setup.
                UserVehicle userVehicle = GameManager.Instance.GetUserCurrentVehicle();
                try
                {
                    FirebaseManager.Instance.NewGameStarted(GameManager.Instance.currentGameMode.ToString(), GameManager.Instance.currentTrack.trackName, userVehicle.vehicleId, userVehicle.currentLevel);
                }
                catch
                {
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Starts a new RuntimeStat seeded with the mission, target score, countdown start and the
    /// three cup thresholds from GameManager's level values.
    /// </summary>
    private void SetStats()
    {
        stat = new RuntimeStat();
        stat.missionType = missionType;
        stat.targetScore = targetScore;
        stat.countDownTimer = countDownTimerStartVal;
        stat.goldCupScore = goldScore;
        stat.silverCupScore = silverScore;
        stat.bronzeCupScore = bronzeScore;
    }

    private void OnEnable()
    {
        // Paired with the removals in OnDisable, so a disabled or destroyed manager stops
        // receiving these events.
        Delegates.OnLevelStateChanged += OnLevelStateChanged;
        Delegates.OnGamePaused += OnPaused;
        Delegates.OnCarRefresh += OnCarRefresh;
        Delegates.OnReplayStateChanged += OnReplayStateChanged;
    }
    private void OnDisable()
    {
        Delegates.OnLevelStateChanged -= OnLevelStateChanged;
        Delegates.OnGamePaused -= OnPaused;
        Delegates.OnCarRefresh -= OnCarRefresh;
        Delegates.OnReplayStateChanged -= OnReplayStateChanged;

    }
    /// <summary>
    /// Takes every child of the parent of the object tagged Respawn, including that object, as a
    /// spawn point, then pops one for the player. A scene without a Respawn-tagged object makes
    /// this fail.
    /// </summary>
    private void CacheSpawnpoints()
    {
        m_spawnpoints = new BetterList<Transform>();
        GameObject respawnObj = GameObject.FindGameObjectWithTag("Respawn");
        var respawns = Custom.GetChildren(respawnObj.transform.parent);
        for (int i = 0; i < respawns.Length; i++)
        {
            m_spawnpoints.Add(respawns[i]);
        }
        player.spawnpoint = spawnpoints.Pop();
    }
    private Transform GetRandomSpawnpoint()
    {
        return spawnpoints.Pop();
    }

    private GameObject assist;
    /// <summary>
    /// License courses always show the assist object; other modes show it only when the option is
    /// on, the player exists and no replay is playing.
    /// </summary>
    public void SetAssistState()
    {
        if (!assist)
        {
            assist = GameObject.FindGameObjectWithTag("Assist");
        }
        if (assist)
        {
            bool assistSet = GameManager.Instance.options.assist;
            if (gameMode == typeof(LicenseMode))
            {
                assist.SetActive(true);
            }
            else
            {
                assist.SetActive(assistSet && player.self != null && !player.demo);
            }
        }
    }
    /// <summary>
    /// Freezes game time while paused and restores normal speed on resume.
    /// </summary>
    private void OnPaused(bool isPaused)
    {
        Time.timeScale = (isPaused) ? 0 : 1;
        OnGamePaused(isPaused);
    }

    /// <summary>
    /// Receives ChangeLevelState's broadcast, and any other raiser's, and stores it as the current
    /// state.
    /// </summary>
    private void OnLevelStateChanged(LevelState _state)
    {
        levelState = _state;
    }

    /// <summary>
    /// Puts the level back to Initialize, counts a game and builds fresh stats. It starts the
    /// player's waypoint tracker at index 0, or at the license course's start waypoint. In Classic
    /// missions it registers the player for ranking once and ranks immediately.
    /// </summary>
    private void GameReady()
    {
        ChangeLevelState(LevelState.Initialize);
        GameManager.Instance.IncreaseGameCount();
        SetCamera();
        SetStats();
        SetAssistState();
        if (gameMode != typeof(Arena))
        {
            if (player.waypointProgressTracker != null && player.waypointProgressTracker.enabled)
            {
                if (gameMode == typeof(LicenseMode))
                {
                    player.waypointProgressTracker.Set(licenseManager.currentCourseObj.startWaypointIndex);
                }
                else
                {
                    player.waypointProgressTracker.Set(0);
                }
            }
        }
        if (missionType == MissionType.Classic && !trackers.Contains(player))
        {
            trackers.Add(player);
            player.CalculateDistance();
            Ranking();
        }
    }
    private void SetCamera()
    {
        // The camera rig is found once through the MainCamera tag and reused afterwards.
        if (vehicleCameraController == null)
            vehicleCameraController = GameObject.FindGameObjectWithTag("MainCamera").GetComponentInParent<VehicleCamera>();
        vehicleCameraController.DoCameraSettings(ref player);
    }
    private void FindPlayer()
    {
        // Loads the user's current car record and its vehicle details; SpawnPlayer uses the paint
        // style from this record.
        userVehicle = GameManager.Instance.GetUserCurrentVehicle();
        player.vehicle = GameManager.Instance.GetUserCurrentVehicleDetails();
    }

    private void SpawnPlayer()
    {
        // Every caller assigns player.spawnpoint before this runs; the camera settings are bound
        // to the new instance before the component is repositioned and reset.
        player.self = Custom.CreateObject(player.vehicle.playerPrefab, null);
        player.m_transform = player.self.transform;
        player.vehicle.cameraSettings.Init(player.m_transform);
        player.vehicle.sceneObj = null;
        player.ModeSettings();
        player.Reposition();
        player.Reset();
        player.SetStyle(userVehicle.currentPaintStyle, userVehicle.currentStyleId);
    }

    /// <summary>
    /// Runs the side effects for the target state and only then stores and broadcasts it, so
    /// ModeStarted and ModeGameOver still see the previous state. Started and GameOver logic runs
    /// only on a real transition: a second GameOver call skips ModeGameOver but still broadcasts.
    /// Repeating Timeout returns before storing or broadcasting.
    /// </summary>
    public void ChangeLevelState(LevelState _state)
    {
        if (_state.Equals(LevelState.Initialize))
        {
            IngamePanelActive(false);
            isDrifting = false;
            // The vehicle controller and audio are touched only once the player's components are
            // cached.
            if (player.cached)
            {
                vehicleController.Clear();
                vehicleAudioController.Prepare();
            }
        }
        else if (_state.Equals(LevelState.Started))
        {
            if (levelState != LevelState.Started)
            {
                ModeStarted();
            }
        }
        else if (_state.Equals(LevelState.Timeout))
        {
            if (levelState == LevelState.Timeout)
            {
                return;
            }
            // Brings the car to a stop; ArenaUpdate waits for this before offering a continue.
            vehicleController.SlowDownCar(true, true, 20f);
            try
            {
                AdManager.Instance.RequestInterstitial(LevelState.Initialize); //reklam video
            }
            catch
            {
            }
            try
            {
                AdManager.Instance.RequestRewardedVideo(); //reklam video
            }
            catch
            {
            }
        }
        else if (_state.Equals(LevelState.GameOver))
        {
            if (levelState != LevelState.GameOver)
            {
                ModeGameOver();
            }
        }

        levelState = _state;
        if (Delegates.OnLevelStateChanged != null) Delegates.OnLevelStateChanged(_state);
    }
    /// <summary>
    /// Ends the run. replayExists is set if the recorder captured frames or the replayer already
    /// holds data. License courses stop after the shared cleanup because OnLicenseFinished and
    /// OnLicenseFailed settle them, and demos only play the ending effect. Otherwise stats are
    /// closed by mode, then money, leaderboards, statistics and achievements are settled.
    /// </summary>
    public void ModeGameOver()
    {
        replayExists = false;
        if (player.recorder.enabled && player.recorder.times != null && player.recorder.times.Count > 0)
            replayExists = true;
        if (!replayExists && player.replayer.enabled && player.replayer.replayData.exists)
            replayExists = true;
        vehicleController.Clear();
        vehicleController.SlowDownCar(true, true, 45f);
        // Stopping by name works because ShowSigns is started by name in ModeStarted.
        StopCoroutine("ShowSigns");
        IngamePanelActive(false);

        if (gameMode == typeof(LicenseMode))
        {
            return;
        }

        if (player.demo)
        {
            StartCoroutine(GameOverEffect(success));
            return;
        }

        player.recorder.Stop();
        StopAIRecording();

        bool cupWon = false;
        // A cup pays only the first time this rank is recorded for the event. Example: finishing
        // 2nd in the same event twice gives cup money the first time and the flat 1000 the second.
        if (gameMode == typeof(Career))
        {
            //career
            stat.LapFinished();
            stat.CheckCompleted();
            stat.CheckCup();
            if (stat.wonCup)
            {
                cupWon = !GameManager.Instance.HasEventRank(GameManager.Instance.currentEventId, Mathf.RoundToInt(stat.rank));
                if (cupWon)
                    GameManager.Instance.AddEventRank(GameManager.Instance.currentEventId, Mathf.RoundToInt(stat.rank));
            }
            else
            {
                cupWon = false;
            }
            success = stat.completed;
            if (stat.completed)
                GameManager.Instance.CompleteCurrentEvent();
            try
            {
                string seasonId = GameManager.Instance.currentSeasonId;
                Season season = GameManager.Instance.careerDB.FindSeason(ref seasonId);
                CareerEvent careerEvent = season.FindEvent(GameManager.Instance.currentEventId);
                try
                {
                    FirebaseManager.Instance.CareerFinished(season.localizeTitles[0], careerEvent.localizeTitles[0], Custom.ToString(careerEvent.completed));
                }
                catch
                {
                }
            }
            catch
            {
            }
        }
        else if (gameMode == typeof(Training))
        {
            //Training
            stat.LapFinished();
            stat.CheckCup();
            success = stat.wonCup;
            cupWon = success;
        }
        else if (gameMode == typeof(Arena))
        {
            cupWon = false;
            // Arena money is checkpoints times moneyPerCheckpoint, rounded, e.g. 12 × 25 = 300.
            // Arena never counts as success, so the failure ending plays.
            stat.checkpointMoney = Mathf.RoundToInt(stat.totalCheckpoints * GameManager.Instance.moneyPerCheckpoint);
            stat.money += stat.checkpointMoney;
            success = false;
        }

        //calculations
        stat.driftMoney = Mathf.CeilToInt((stat.drift * GameManager.Instance.moneyPerDrift) * GameManager.Instance.modDriftParaCarpan);
        stat.money += stat.driftMoney;
        GameManager.Instance.statics.SetTotalDistance(stat.distance);
        if (cupWon)
        {
            stat.cupMoney = GameManager.Instance.levelValues.GetCupMoney(stat.cup);
            stat.money += stat.cupMoney;
            cupWon = false;
        }
        else
        {
            // Every run without a newly won cup, arena runs included, gets a flat 1000.
            stat.money += 1000;
        }

        // Level earnings are capped at modeMaxMoney before being added to the balance.
        if (stat.money > GameManager.Instance.modeMaxMoney)
            stat.money = GameManager.Instance.modeMaxMoney;

        GameManager.Instance.UpdateMoney(levelMoney, PriceType.Money, Operation.Add);

        // For each of the track's leaderboards, the stored best is compared with this run through
        // SetHiScore, and this run's value replaces it when it is a new high score. The result is
        // then submitted if the user is logged in to game services.
        bool gsLoggedIn = GameManager.Instance.IsGsLoggedIn();
        for (int i = 0; i < GameManager.Instance.currentTrack.leaderboards.Count; i++)
        {
            ScoreType scoreType = GameManager.Instance.currentTrack.leaderboards[i].scoreType;
            float value = GameManager.Instance.statics.GetBestScore(scoreType, GameManager.Instance.currentTrack.sceneName);

            if (scoreType == ScoreType.TimeTrial)
            {
                stat.SetHiScore(ScoreType.TimeTrial, value);
                if (stat.isHiScore)
                    value = stat.bestLapTime;

                if (gsLoggedIn)
                {
                    // Times are converted with Custom.Time2Long and submitted only when the result
                    // is positive.
                    long hs = Custom.Time2Long(value);
                    if (hs > 0)
                        GameManager.Instance.gameServices.SubmitScore(hs, GameManager.Instance.currentTrack.leaderboards[i].leaderboardId);
                }
            }
            else if (scoreType == ScoreType.Drift)
            {
                stat.SetHiScore(ScoreType.Drift, value);
                if (stat.isHiScore)
                    value = stat.drift;

                // Drift scores are submitted only when positive, converted to an unsigned integer.
                if (gsLoggedIn && value > 0)
                {
                    GameManager.Instance.gameServices.SubmitScore(Custom.ToUInt32(value), GameManager.Instance.currentTrack.leaderboards[i].leaderboardId);
                }
            }
        }

        GameManager.Instance.UpdateStatics(null, GameManager.Instance.currentTrack.sceneName, stat);
        CheckAchievements(AchievementCheckTime.GameOver, stat.bestLapTime);
        StartCoroutine(GameOverEffect(success));
    }

    /// <summary>
    /// On failure, the game-over sound plays, the cup stays hidden and the game-over UI appears at
    /// once. On success, the finish sound plays, the coroutine waits briefly, then the applause and
    /// UI follow and the 3D cup is shown only if a cup was won.
    /// </summary>
    IEnumerator GameOverEffect(bool success = true)
    {
        AudioController.Instance.DecreaseLevelSoundtrackVolume(true);
        vehicleCameraController.GameOver();
        if (!success)
        {
            AudioController.Instance.GameOver(true);
            cupObj.SetActive(false);
            Time.timeScale = 1;
            GameOver();
            yield break;
        }
        AudioController.Instance.Finished(true);
        yield return StartCoroutine(Yielders.WaitForRealSeconds(.1f));
        AudioController.Instance.CrowdClapping(true);
        GameOver();
        if (cup3D != null && stat.wonCup)
        {
            cup3D.SetCup(stat.cup);
            cupObj.SetActive(true);
        }
        else
        {
            cupObj.SetActive(false);
        }
    }

    /// <summary>
    /// Toggling enabled runs the camera component's OnDisable and OnEnable handlers again after its
    /// target or mode has changed.
    /// </summary>
    private void FixCamera()
    {
        vehicleCameraController.enabled = false;
        vehicleCameraController.enabled = true;
    }

    /// <summary>
    /// Called from ChangeLevelState when the state first becomes Started. A real run clears and
    /// releases the player's car. The branches then start what each mode needs: replays for demos,
    /// ghost replay and recording for license courses, signs and recordings for Career and
    /// Training, and AI driving for Career and license courses.
    /// </summary>
    private void ModeStarted()
    {
        if (!player.demo)
        {
            vehicleController.Clear();
            vehicleController.SlowDownCar(false, false, 45f);
        }

        if (gameMode == typeof(LicenseMode))
        {
            //License
            if (player.demo)
            {
                FixCamera();
                player.StartReplay();
            }
            else
            {
                // The player's run is recorded only while the course has no stored recording.
                if (!GameManager.Instance.licenseCourseRecorded)
                {
                    player.recorder.enabled = true;
                    player.recorder.StartNewRecording();
                }
                if (ghost.exists)
                {
                    FixCamera();
                    ghost.StartReplay();
                }
            }
            MoveAIs();
        }
        else if (player.demo)
        {
            FixCamera();
            player.StartReplay();
            for (int i = 0; i < ais.Count; i++)
            {
                ais[i].StartReplay();
            }
        }
        else if (gameMode == typeof(Career))
        {
            //Career
            StartCoroutine("ShowSigns");
            player.recorder.StartNewRecording();
            StartAIRecording();
            MoveAIs();

        }
        else if (gameMode == typeof(Training))
        {
            //training
            player.recorder.StartNewRecording();
            StartCoroutine("ShowSigns");
        }
    }

    /// <summary>
    /// Stops the car, re-enables its visual effects and resets the component state.
    /// </summary>
    private void ResetPlayer()
    {
        player.vehicleController.StopVehicle(true);
        player.vehicleFx.enabled = true;
        player.Reset();
    }

    public void SaveLicenseReplay()
    {

    }

    /// <summary>
    /// Hides AIs, then reuses or spawns the player at the course spawn point. SpawnAIs repositions
    /// existing AIs or creates them, and a ghost is added when one exists or the course is
    /// recorded. If the course vehicle cannot be found, it returns before GameReady, leaving the
    /// level unprepared.
    /// </summary>
    private void SpawnLicensePlayer()
    {
        HideAIs();
        player.spawnpoint = licenseManager.spawnpoint;
        if (player.exists)
        {
            ResetPlayer();
            player.Reposition();
            player.ModeSettings();
        }
        else
        {
            if (player.vehicle == null)
            {
                Custom.DebugLog(GameManager.Instance.currentLicenseCourse.vehicleId + " bulunamadi.", Custom.DebugType.None);
                return;
            }
            SpawnPlayer();
        }
        SpawnAIs();
        if (ghost.exists || GameManager.Instance.licenseCourseRecorded)
        {
            // Ghost errors are swallowed so the course can start without one.
            try
            {
                SpawnLicenseGhost();
            }
            catch
            {
            }
        }
        OnCarRefresh(true);
        GameReady();
        ShowCounter(false);
    }

    /// <summary>
    /// An existing ghost is hidden when the course has no recording, otherwise its replay is
    /// reloaded and shown. A new ghost is created only when none exists, which by the caller's
    /// condition means the course is recorded; it is marked demo and placed at its replay start.
    /// </summary>
    void SpawnLicenseGhost()
    {
        if (ghost.exists)
        {
            if (!GameManager.Instance.licenseCourseRecorded)
            {
                ghost.Hide();
                return;
            }
            ghost.PrepareLicenseReplay();
            ghost.Show();
        }
        else
        {
            ghost.vehicle = GameManager.Instance.GetVehicleById(GameManager.Instance.currentLicenseCourse.vehicleId);
            if (ghost.vehicle != null)
            {
                ghost.self = Custom.CreateObject(ghost.vehicle.ghostPrefab, null);
                ghost.m_transform = ghost.self.transform;
                ghost.demo = true;
                ghost.replayer = ghost.self.GetComponent<ObjectReplayer>();
                ghost.PrepareLicenseReplay();
                ghost.replayer.Reposition();
            }
        }
    }

    /// <summary>
    /// True for every license mission type except Race.
    /// </summary>
    bool zamanGorevi { get { return GameManager.Instance.currentLicenseCourse.missionType != LicenseMissionType.Race; } }
    /// <summary>
    /// In these missions, a recorded course fails once lapTimer passes the bronze threshold, e.g.
    /// bronze 40 fails at 40.01. No failure is checked while the player is crashed.
    /// </summary>
    private void CheckLicenseState()
    {
        if (zamanGorevi)
        {
            if (player.exists && !player.demo)
            {
                if (playerCrashed)
                {
                    return;
                }
                if (GameManager.Instance.licenseCourseRecorded)
                {
                    if (stat.lapTimer > currentCourse.bronzeCupScore)
                    {
                        OnLicenseFailed();
                        return;
                    }
                }

            }
        }
    }

    /// <summary>
    /// Decided only while Started and once speed is at most 1: four wheels in the zone finishes the
    /// course, any other count fails it.
    /// </summary>
    public void CheckBrakingState(int wheelCount)
    {
        if (levelState == LevelState.Started && vehicleController.currentVelocityMagnitude <= 1)
        {
            if (wheelCount == 4) OnLicenseFinished();
            else OnLicenseFailed();
        }
    }

    /// <summary>
    /// Going to GameOver runs only the shared cleanup in ModeGameOver, because license rewards are
    /// settled here. Cup money is paid only if the user has no license record or the course does
    /// not already hold this cup, capped at modeMaxMoney. Finishing the whole license can unlock a
    /// bonus vehicle.
    /// </summary>
    private void OnLicenseFinished()
    {
        AudioController.Instance.DecreaseLevelSoundtrackVolume(true);
        if (levelState != LevelState.Started)
            return;
        vehicleCameraController.GameOver();
        ChangeLevelState(LevelState.GameOver);
        if (!player.demo)
        {
            stat.LapFinished();
            bool completed = stat.CheckCompleted();
            if (completed)
            {
                stat.CheckCup();
                if (stat.wonCup)
                {
                    bool takeMoney = false;
                    UserLicense ul = GameManager.Instance.FindUserLicense(GameManager.Instance.currentLicense.vehicleClass);
                    if (ul == null)
                    {
                        takeMoney = true;
                    }
                    else
                    {
                        // A repeat of a cup already won on this course pays nothing.
                        takeMoney = !ul.CourseContainsCup(currentCourse.index, stat.cup);
                    }
                    if (takeMoney)
                    {
                        int cupMoney = GameManager.Instance.levelValues.GetCupMoney(stat.cup);
                        if (cupMoney > GameManager.Instance.modeMaxMoney) cupMoney = GameManager.Instance.modeMaxMoney;
                        stat.money = cupMoney;
                    }
                    else
                    {
                        stat.money = 0;
                    }
                }
                else
                {
                    stat.money = 0;
                }

                if (stat.money > 0)
                    GameManager.Instance.UpdateMoney(stat.money, PriceType.Money, Operation.Add);


                // CompleteCurrentCourse returning true is treated as the whole license being
                // completed, which is what unlocks the bonus car below.
                bool licenseCompleted = GameManager.Instance.CompleteCurrentCourse(stat.score, stat.cup, stat.wonCup);
                if (licenseCompleted)
                {
                    //bonus car
                    GameObject bonusCarObj = GameManager.Instance.currentLicense.bonusVehicle;
                    if (bonusCarObj != null)
                    {
                        LicenseBonusCar bonusCar = bonusCarObj.GetComponent<LicenseBonusCar>();
                        Vehicle vehicle = bonusCar.vehicleObj.vehicle;
                        if (!string.IsNullOrEmpty(vehicle.vehicleId))
                        {
                            GameManager.Instance.UnlockBonusVehicle(vehicle);
                        }
                    }
                }
                licenseManager.CourseFinished(stat.score, true, stat.cup, true, false);
                if (cup3D != null && stat.wonCup)
                {
                    cup3D.SetCup(stat.cup);
                    cupObj.SetActive(true);
                }
                else
                {
                    cupObj.SetActive(false);
                }
                try
                {
                    FirebaseManager.Instance.LicenseCourseFinished(GameManager.Instance.currentLicense.licenseName, string.Format("{0}-{1}", GameManager.Instance.currentLicense.licenseName, GameManager.Instance.currentLicenseCourse.index + 1));
                    if (GameManager.Instance.currentLicense.completed)
                        FirebaseManager.Instance.LicenseFinished(GameManager.Instance.currentLicense.licenseName);
                }
                catch
                {
                }

            }
            else
            {
                licenseManager.CourseFinished(stat.score, false, stat.cup, false, false);
            }
        }
    }

    /// <summary>
    /// Sound and camera change always, but demos are ignored and only a Started course can fail, so
    /// repeated triggers report one failure. The course reports as not completed, with the bronze
    /// cup type and the failure flag set.
    /// </summary>
    public void OnLicenseFailed()
    {
        AudioController.Instance.DecreaseLevelSoundtrackVolume(true);
        vehicleCameraController.GameOver();
        if (player.demo)
        {
            return;
        }
        if (levelState != LevelState.Started)
            return;
        stat.money = 0;
        ChangeLevelState(LevelState.GameOver);
        licenseManager.CourseFinished(stat.score, false, CupType.Bronz, false, true);
        if (ghost.exists)
        {
            ghost.replayer.Abort();
        }
        try
        {
            FirebaseManager.Instance.LicenseFailed(GameManager.Instance.currentLicense.licenseName, string.Format("{0}-{1}", GameManager.Instance.currentLicense.licenseName, GameManager.Instance.currentLicenseCourse.index + 1));
        }
        catch
        {
        }
    }

    /// <summary>
    /// Selects the course and resets the player at its spawn point. If the course has no recording,
    /// it falls back to playing the course instead. Otherwise it turns the player into a replay and
    /// readies the level, showing the counter in demo form.
    /// </summary>
    public void SelectAndWatchDemo(LicenseCourseObj obj)
    {
        GameManager.Instance.SelectCourse(obj.course);
        licenseManager.SelectCourse(obj);
        player.spawnpoint = licenseManager.spawnpoint;
        ghost.Hide();
        ResetPlayer();

        if (!GameManager.Instance.licenseCourseRecorded)
        {
            SelectAndStartCourse(obj);
            return;
        }

        player.PrepareLicenseReplay();
        player.ModeSettings();
        player.Reposition();

        FixCamera();
        OnCarRefresh(true);
        GameReady();
        ShowCounter(player.demo);
    }

    /// <summary>
    /// Switching courses hides the ghost and respawns everything through SpawnLicensePlayer. The
    /// waypoint tracker is then refreshed for the new start.
    /// </summary>
    public void SelectAndStartCourse(LicenseCourseObj obj)
    {
        OnCarRefresh(true);
        ghost.Hide();
        GameManager.Instance.SelectCourse(obj.course);
        licenseManager.SelectCourse(obj);
        SpawnLicensePlayer();

        if (player.waypointProgressTracker != null && player.waypointProgressTracker.enabled)
        {
            player.waypointProgressTracker.Refreshed();
        }
    }

    /// <summary>
    /// When there is no next course, the license is treated as passed. Otherwise stats are rebuilt
    /// for the new course and its detail panel is shown.
    /// </summary>
    public void GoToNextCourse()
    {
        bool success = GameManager.Instance.SetNextCourse();
        if (!success)
        {
            licenseManager.Set(null);
            licenseManager.LicensePassed();
            return;
        }
        SetStats();
        licenseManager.Set(null);
        licenseManager.ShowCourseDetail();
    }

    /// <summary>
    /// Without the tagged parent, arenaCheckpointSpawns stays unset and only the first checkpoint
    /// position can be used.
    /// </summary>
    private void CacheArenaCheckSpawnpoints()
    {
        var checkPointsParentObj = GameObject.FindGameObjectWithTag("ArenaCheckSpawnpointsParent");
        if (checkPointsParentObj == null)
        {
            Debug.Log("Arena Checkpoint parent eksik. (ArenaCheckSpawnpointsParent tag)");
            return;
        }
        arenaCheckpointSpawns = Custom.GetChildren(checkPointsParentObj.transform);
    }
    /// <summary>
    /// The first call places the checkpoint at checkpointFirstPos without adding time. Each later
    /// call picks a random far spawn and adds time for the distance. The multiplier is checked
    /// against 0.25 before shrinking, so one step can take it below 0.25.
    /// </summary>
    private void SpawnCheckpoint()
    {
        if (timeUp)
            return;
        if (checkpointObj == null)
        {
            Debug.Log("Checkpoint eklenmemiş.");
            return;
        }
        if (firstCheckpointSpawn)
        {
            lastCheckpoint = checkpointFirstPos;
            checkpointObj.position = lastCheckpoint.position;
            checkpointObj.rotation = lastCheckpoint.rotation;
            checkpointObj.gameObject.SetActive(true);
            firstCheckpointSpawn = false;
            return;
        }
        // Checked from 15 down, so 30 checkpoints apply 0.9, 20 apply 0.85 and 25 apply 0.75. From
        // 1, the multiplier becomes 0.75 at 5 checkpoints, 0.6375 at 10 and 0.57375 at 15.
        if (carpan > 0.25f && stat.totalCheckpoints > 1 && (stat.totalCheckpoints % 15) == 0)
        {
            carpan *= 0.9f;
        }
        else if (carpan > 0.25f && stat.totalCheckpoints > 1 && (stat.totalCheckpoints % 10) == 0)
        {
            carpan *= 0.85f;
        }
        else if (carpan > 0.25f && stat.totalCheckpoints > 1 && (stat.totalCheckpoints % 5) == 0)
        {
            carpan *= 0.75f;
        }
        // Candidates exclude the previous checkpoint and any spawn within 120 units, since 14400
        // is compared with squared distance; each candidate keeps its real distance for the time
        // bonus.
        Dictionary<int, float> candidateSpawns = new Dictionary<int, float>();

        for (int i = 0; i < arenaCheckpointSpawns.Length; i++)
        {
            float dist = (player.m_transform.position - arenaCheckpointSpawns[i].position).sqrMagnitude;
            if (((lastCheckpoint != arenaCheckpointSpawns[i]) && dist > minMesafe))
            {
                candidateSpawns.Add(i, Mathf.Sqrt(dist));
            }
        }

        // With no candidate, the first spawn is used and treated as 200 units away.
        if (candidateSpawns.Count == 0)
        {
            Debug.Log("checkpoint icin yer bulunamadi");
            candidateSpawns.Add(0, 200);
        }

        int keyVal = UnityEngine.Random.Range(0, candidateSpawns.Count);
        checkpointSpawnInd = candidateSpawns.Keys.ToList()[keyVal];

        lastCheckpoint = arenaCheckpointSpawns[checkpointSpawnInd];
        // The bonus is the larger of distance × 0.06 × multiplier and a random 5, 6 or 7 seconds
        // (the int Range excludes 8). Example: 300 units at multiplier 1 gives 18 s, and at 0.5
        // gives 9 s; 130 units at 0.5 gives 3.9, so the random floor wins.
        float addedTime = Mathf.Max(candidateSpawns[checkpointSpawnInd] * 0.06f * carpan, UnityEngine.Random.Range(5, 8));
        // This measures the angle between the car's forward vector and the direction from the car
        // to the spawn. Above 120 degrees (a spawn behind the car), 3 extra seconds are granted.
        float angle = Vector3.Angle(player.m_transform.forward, arenaCheckpointSpawns[checkpointSpawnInd].position - player.m_transform.position);
        if (angle > 120f)
            addedTime += 3;
        stat.countDownTimer += addedTime;
        checkpointObj.position = arenaCheckpointSpawns[checkpointSpawnInd].position;
        checkpointObj.rotation = arenaCheckpointSpawns[checkpointSpawnInd].rotation;

        // A checkpoint reached during Timeout, while the car is still rolling, resumes play; the
        // change from Timeout to Started also runs ModeStarted again.
        if (levelState == LevelState.Timeout)
        {
            TimeUp(false);
            ChangeLevelState(LevelState.Started);
        }
    }
    private bool firstCheckpointSpawn = true;
    private int checkpointSpawnInd = -1;
    /// <summary>
    /// Time-reward multiplier, starting at 1 and shrunk by SpawnCheckpoint as checkpoints
    /// accumulate.
    /// </summary>
    private float carpan = 1f;

    /// <summary>
    /// Ignored outside the playing states; the count increases before SpawnCheckpoint so its
    /// milestone checks see the new total.
    /// </summary>
    public void OnCheckpointTriggered()
    {
        if (!isPlayingState)
            return;
        AudioController.Instance.TimeAlert(false);
        AudioController.Instance.Checkpoint(true);
        stat.totalCheckpoints++;
        SpawnCheckpoint();
    }
    /// <summary>
    /// Squared distance, i.e. 120 units.
    /// </summary>
    private float minMesafe = 14400;

    /// <summary>
    /// A continue is possible when AdManager reports willShowRewardedVideo, or else when the user
    /// can pay the continue price.
    /// </summary>
    private bool canContinuePlaying
    {
        get
        {
            if (AdManager.Instance != null && AdManager.Instance.willShowRewardedVideo)
                return true;
            PriceGroup pg = CalculateContinuePrice();
            return GameManager.Instance.finance.HasAmount(pg.type, pg.amount);
        }
    }
    /// <summary>
    /// Ends the level if the price cannot be paid; otherwise switches the retry offer to its
    /// purchase form.
    /// </summary>
    public void SwitchContinueToPayable()
    {
        PriceGroup pg = CalculateContinuePrice();
        bool canContinue = GameManager.Instance.finance.HasAmount(pg.type, pg.amount);
        if (!canContinue)
        {
            ChangeLevelState(LevelState.GameOver);
            return;
        }
        ChangeTryAgainPurchaseMode();
    }
    /// <summary>
    /// Adds continue time, clears the time-up state and returns to Initialize, the same state
    /// GameReady uses before ShowCounter.
    /// </summary>
    public void ContinueGame()
    {
        AudioController.Instance.DecreaseLevelSoundtrackVolume(false);
        stat.countDownTimer += CalculateContinueTime();
        TimeUp(false);
        ChangeLevelState(LevelState.Initialize);
        ShowCounter(false);
    }
    /// <summary>
    /// Checks the balance again before charging, since the user may have spent money since the
    /// offer was shown.
    /// </summary>
    public void PurchaseContinue()
    {
        PriceGroup pg = CalculateContinuePrice();
        bool canContinue = GameManager.Instance.finance.HasAmount(pg.type, pg.amount);
        if (!canContinue)
        {
            ChangeLevelState(LevelState.GameOver);
            return;
        }
        GameManager.Instance.UpdateMoney(pg.amount, pg.type, Operation.Sub);

        ContinueGame();
    }
    /// <summary>
    /// Priced only during Timeout as the checkpoint count, with 0 counted as 1, times
    /// moneyPerCheckpoint, floored: 0 or 1 checkpoints at 25 each cost 25, and 8 cost 200.
    /// </summary>
    public PriceGroup CalculateContinuePrice()
    {
        PriceGroup pg = new PriceGroup();
        if (levelState.Equals(LevelState.Timeout))
        {
            pg.amount = Mathf.FloorToInt((stat.totalCheckpoints == 0 ? 1 : stat.totalCheckpoints) * GameManager.Instance.moneyPerCheckpoint);
            pg.type = PriceType.Money;
        }
        return pg;
    }
    /// <summary>
    /// One tenth of the distance to the checkpoint, at least 10 s: 250 units gives 25 s, 60 units
    /// gives 10 s.
    /// </summary>
    private float CalculateContinueTime()
    {
        return Mathf.Max(Vector3.Distance(player.m_transform.position, checkpointObj.position) * 0.1f, 10f);
    }

    /// <summary>
    /// Matches by GameObject; null when no AI owns that object.
    /// </summary>
    public AIComponent FindAIComponent(ref VehicleComponent comp)
    {
        foreach (AIComponent ai in ais)
        {
            if (ai.self == comp.self)
            {
                return ai;
            }
        }
        return null;
    }

    public AIComponent FindAIComponent(GameObject go)
    {
        foreach (AIComponent ai in ais)
        {
            if (ai.self == go)
            {
                return ai;
            }
        }
        return null;
    }

    /// <summary>
    /// A second call only repositions the existing AIs. Otherwise AI i is created from the i-th
    /// configured entry at the next popped spawn point. In license mode the spawn points come from
    /// the license manager's list, and Classic missions register each AI for ranking.
    /// </summary>
    private void SpawnAIs()
    {
        if (!hasAIs)
            return;
        if (ais.Count != 0)
        {
            RepositionAIs();
            return;
        }
        ais = new List<AIComponent>();

        if (gameMode == typeof(LicenseMode))
        {
            if (licenseManager.licenseAIs.Count == 0)
                return;
            int i = 0;
            Transform spawnpoint = null;
            while (i < licenseManager.licenseAIs.Count)
            {
                spawnpoint = spawnpoints.Pop();
                if (spawnpoint != null)
                {
                    LicenseAI licenseAI = licenseManager.licenseAIs[i];
                    GameObject obj = Custom.CreateObject(licenseAI.aiObj.prefab, null);
                    AIComponent ai = new AIComponent();
                    ai.Reset();
                    ai.licenseAI = licenseAI;
                    ai.self = obj;
                    ai.vehicle = licenseAI.aiObj;
                    ai.spawnpoint = spawnpoint;
                    ai.m_transform = obj.transform;
                    ai.m_transform.position = spawnpoint.position;
                    ai.m_transform.rotation = spawnpoint.rotation;
                    ai.ModeSettings();
                    ais.Add(ai);
                    i++;

                    if (missionType == MissionType.Classic && !trackers.Contains(ai))
                    {
                        trackers.Add(ai);
                    }
                }
            }
        }
        else
        {
            if (GameManager.Instance.levelAis.Count == 0)
                return;
            int i = 0;
            Transform spawnpoint = null;
            while (i < GameManager.Instance.levelAis.Count)
            {
                spawnpoint = spawnpoints.Pop();
                if (spawnpoint != null)
                {
                    VehicleAIObj aiObj = GameManager.Instance.levelAis[i];
                    GameObject obj = Custom.CreateObject(aiObj.prefab, null);
                    AIComponent ai = new AIComponent();
                    ai.Reset();
                    ai.licenseAI = null;
                    ai.self = obj;
                    ai.m_transform = obj.transform;
                    ai.spawnpoint = spawnpoint;
                    ai.m_transform.position = spawnpoint.position;
                    ai.m_transform.rotation = spawnpoint.rotation;
                    ai.vehicle = aiObj;
                    ai.ModeSettings();
                    ai.CalculateDistance();
                    ais.Add(ai);
                    i++;

                    if (missionType == MissionType.Classic && !trackers.Contains(ai))
                    {
                        trackers.Add(ai);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Puts each AI back at its spawn point, held with SlowDownCar and with driving switched off
    /// until MoveAIs.
    /// </summary>
    private void RepositionAIs()
    {
        if (!hasAIs || ais.Count == 0)
            return;
        for (int i = 0; i < ais.Count; i++)
        {
            ais[i].Show();
            ais[i].m_transform.position = ais[i].spawnpoint.position;
            ais[i].m_transform.rotation = ais[i].spawnpoint.rotation;
            ais[i].vehicleController.SlowDownCar(true, true, 45f);
            ais[i].aiController.enabled = true;
            ais[i].aiController.SetDriving(false);
            ais[i].demo = false;
            ais[i].Reset();
            ais[i].waypointProgressTracker.Refreshed();
        }
    }

    private void StopAIRecording()
    {
        if (!hasAIs || ais.Count == 0)
            return;
        for (int i = 0; i < ais.Count; i++)
        {
            ais[i].recorder.Stop();
        }
    }
    private void StartAIRecording()
    {
        if (!hasAIs || ais.Count == 0)
            return;
        for (int i = 0; i < ais.Count; i++)
        {
            ais[i].recorder.StartNewRecording();
        }
    }
    /// <summary>
    /// AIs follow the player's demo flag. Career reaches this only when the player is not in demo,
    /// so the replay branch, which reads licenseAI, runs only for license AIs.
    /// </summary>
    private void MoveAIs()
    {
        if (!hasAIs || ais.Count == 0)
            return;
        for (int i = 0; i < ais.Count; i++)
        {
            ais[i].vehicleController.SlowDownCar(false, false, 45f);
            ais[i].demo = player.demo;
            if (ais[i].demo)
            {
                ais[i].ModeSettings();
                ais[i].replayer.Prepare(ais[i].licenseAI.replayData);
                ais[i].replayer.Reposition();
                ais[i].replayer.StartPlayback();
            }
            else
            {
                ais[i].waypointProgressTracker.enabled = true;
                ais[i].aiController.enabled = true;
                ais[i].aiController.SetDriving(true);
            }
        }
    }
    private void StopAIs(bool refreshLayer)
    {
        if (ais.Count == 0)
            return;
        for (int i = 0; i < ais.Count; i++)
        {
            ais[i].vehicleController.SlowDownCar(true, true, 45f);
            ais[i].aiController.enabled = false;
        }
    }
    private void HideAIs()
    {
        if (ais.Count == 0)
            return;
        for (int i = 0; i < ais.Count; i++)
        {
            ais[i].Hide();
        }
    }

    private GameObject waypointsParent;
    [HideInInspector]
    public Transform[] waypoints;
    public Transform GetWaypoint(int ind)
    {
        return waypoints[ind];
    }
    /// <summary>
    /// Waypoint indices follow the order GetComponentsInChildren returns the triggers, and each
    /// trigger is told its own index.
    /// </summary>
    private void CacheWaypoints()
    {
        waypointsParent = GameObject.FindGameObjectWithTag("WaypointCircuit");
        if (waypointsParent != null)
        {
            WaypointTrigger[] wayPointTriggers = waypointsParent.GetComponentsInChildren<WaypointTrigger>();
            waypoints = new Transform[wayPointTriggers.Length];
            for (int i = 0; i < wayPointTriggers.Length; i++)
            {
                wayPointTriggers[i].index = i;
                waypoints[i] = wayPointTriggers[i].transform;
            }
        }
        else
        {
            Debug.LogError("Waypoint circuit yok");
        }
    }

    /// <summary>
    /// The triggering car is matched by controller reference. latestWaypointInd advances only in
    /// sequence, except in Arena and license modes where it always follows. Example: latest 4,
    /// trigger current 5 prev 4 moves it to 5; trigger current 7 prev 6 leaves it at 4.
    /// </summary>
    public void OnWaypointTriggered(int currentInd, int prevInd, ref VehicleController m_vehicleCtrl)
    {
        if (player.vehicleController == m_vehicleCtrl)
        {
            // Reaching waypoint 0 refreshes the player's progress tracker.
            if (player.waypointProgressTracker != null && player.waypointProgressTracker.enabled && player.currentWaypointInd == 0)
            {
                player.waypointProgressTracker.Refreshed();
            }
            if (gameMode == typeof(Arena))
            {
                player.waypointEnterEuler = player.m_transform.eulerAngles;
            }
            player.currentWaypointInd = currentInd;
            if (gameMode == typeof(Arena) || gameMode == typeof(LicenseMode) || player.latestWaypointInd == prevInd)
                player.latestWaypointInd = currentInd;
        }
        else
        {
            if (ais.Count == 0)
                return;
            for (int i = 0; i < ais.Count; i++)
            {
                if (ais[i].vehicleController == m_vehicleCtrl)
                {
                    ais[i].currentWaypointInd = currentInd;
                    if (ais[i].latestWaypointInd == prevInd)
                        ais[i].latestWaypointInd = currentInd;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Ranks by laps, then waypoint index, both descending, then distance to the next point
    /// ascending. Example: two cars on lap 2 at waypoint 5 with 30 and 10 left rank as 10 first.
    /// Ranks start at 1, and the player's rank is copied into stat.
    /// </summary>
    private int Ranking()
    {
        var query = trackers.OrderByDescending(x => x.laps)
                             .ThenByDescending(x => x.currentWaypointInd)
                             .ThenBy(x => x.distanceToNextPoint);

        orderedTrackers = query.ToList();

        int index = 1;
        foreach (VehicleComponent vehicle in query)
        {
            vehicle.rank = index;
            index++;
        }
        stat.rank = player.rank;
        return player.rank;
    }

    /// <summary>
    /// License courses only finish for a real player run. In other modes the first vehicle to
    /// cross, player or AI, moves the level to GameOver; later AI crossings only stop that AI's
    /// timer.
    /// </summary>
    public void OnFinishTriggered(bool m_isPlayer, GameObject obj)
    {
        if (gameMode == typeof(LicenseMode))
        {
            if (!player.demo)
            {
                OnLicenseFinished();
            }
            return;
        }
        if (player.demo)
        {
            ChangeLevelState(LevelState.GameOver);
            return;
        }
        if (levelState != LevelState.GameOver)
        {
            ChangeLevelState(LevelState.GameOver);
        }
        if (m_isPlayer)
        {
            return;
        }
        if (!hasAIs || ais.Count == 0)
            return;
        foreach (AIComponent ai in ais)
        {
            if (ai.self == obj)
            {
                ai.StopTimer();
            }
        }
    }

    public void HideCup()
    {
        if (cupObj != null)
            cupObj.SetActive(false);
    }
    public void InitializeLevelAction()
    {
        ChangeLevelState(LevelState.Initialize);
    }
    /// <summary>
    /// Keeps the current season in GameManager.selectedMenuSeason, which ExitAction clears instead,
    /// then returns to the menu. It goes through an interstitial when one is ready and directly if
    /// showing it throws.
    /// </summary>
    public void CareerNextButton()
    {
        string seasonId = GameManager.Instance.currentSeasonId;
        GameManager.selectedMenuSeason = GameManager.Instance.careerDB.FindSeason(ref seasonId);

        try
        {
            AudioController.Instance.StopAll();
        }
        catch
        {
        }
        if (AdManager.Instance != null && AdManager.Instance.interstitialReady)
        {
            try
            {
                AdManager.Instance.ShowInterstitial(GoCareerNextAction);
            }
            catch
            {
                GoCareerNextAction();
            }
        }
        else
        {
            GoCareerNextAction();
        }
    }
    void GoCareerNextAction()
    {
        GameManager.Instance.BackToMainMenu();
    }
    /// <summary>
    /// Exit runs before navigation; the menu is reached through the interstitial callback or
    /// directly when no ad is ready or the ad call throws.
    /// </summary>
    public void ExitButton()
    {
        try
        {
            AudioController.Instance.StopAll();
        }
        catch
        {
        }
        Exit();
        if (AdManager.Instance != null && AdManager.Instance.interstitialReady)
        {
            try
            {
                AdManager.Instance.ShowInterstitial(ExitAction);
            }
            catch
            {
                ExitAction();
            }
        }
        else
        {
            ExitAction();
        }
    }
    void ExitAction()
    {
        GameManager.selectedMenuSeason = null;
        GameManager.Instance.BackToMainMenu();
    }
    /// <summary>
    /// The scene is reloaded only while this component is enabled, with the same ad fallback as the
    /// other buttons.
    /// </summary>
    public void ReloadButton()
    {
        try
        {
            AudioController.Instance.StopAll();
        }
        catch
        {
        }
        Exit();
        if (this.enabled)
        {
            if (AdManager.Instance != null && AdManager.Instance.interstitialReady)
            {
                try
                {
                    AdManager.Instance.ShowInterstitial(ReloadLevelAction);
                }
                catch
                {
                    ReloadLevelAction();
                }
            }
            else
            {
                ReloadLevelAction();
            }
        }
    }
    /// <summary>
    /// Raises the loading overlay, if anyone listens, before GameManager reloads the game.
    /// </summary>
    void ReloadLevelAction()
    {
        if (Delegates.OnSomethingLoading != null)
            Delegates.OnSomethingLoading(true, "Now Loading...\nPlease Wait", string.Empty, 1f);
        GameManager.Instance.LoadGame();
    }

    /// <summary>
    /// Turns the player and AIs into replays of the finished run. It rebuilds the replay camera
    /// points, returns to Initialize and shows the counter in the player's demo form.
    /// </summary>
    public void WatchReplayButton()
    {
        AudioController.Instance.DecreaseLevelSoundtrackVolume(false);
        OnCarRefresh(true);
        player.Reposition();
        ResetPlayer();
        player.PrepareReplay();
        player.ModeSettings();
        FixCamera();

        for (int i = 0; i < ais.Count; i++)
        {
            ais[i].PrepareReplay();
            ais[i].aiController.ActivateShadow(true);
            ais[i].ModeSettings();
        }
        CacheReplayCamPoints();
        ChangeLevelState(LevelState.Initialize);
        SetAssistState();
        ShowCounter(player.demo);
    }
    /// <summary>
    /// Goes through the pause event, so OnPaused and any other listener react.
    /// </summary>
    public void PauseButton()
    {
        Delegates.OnGamePaused(true);
    }
    /// <summary>
    /// Replay pause and resume are accepted only while Started.
    /// </summary>
    public void PauseReplayButton()
    {
        if (levelState == LevelState.Started)
        {
            Delegates.OnReplayStateChanged(ReplayState.Paused);
        }
    }
    public void UnpauseReplayButton()
    {
        if (levelState == LevelState.Started)
        {
            Delegates.OnReplayStateChanged(ReplayState.Playbacking);
        }
    }
    public void ExitReplayButton()
    {
        Delegates.OnReplayStateChanged(ReplayState.Aborted);
    }
    /// <summary>
    /// When a replay ends or is aborted, a license demo ends the level, takes the gold score as
    /// best lap, and moves to the next course if this one is completed or back to its detail
    /// otherwise. Demos in other modes just end the level.
    /// </summary>
    private void OnReplayStateChanged(ReplayState replayState)
    {
        if (replayState == ReplayState.PlaybackFinished || replayState == ReplayState.Aborted)
        {
            if (gameMode == typeof(LicenseMode))
            {
                if (player.demo)
                {
                    if (levelState != LevelState.Started)
                        return;
                    ChangeLevelState(LevelState.GameOver);
                    stat.bestLapTime = goldScore;
                    if (GameManager.Instance.currentLicenseCourse.completed)
                    {
                        GoToNextCourse();
                    }
                    else
                    {
                        licenseManager.ShowCourseDetail();
                    }
                }
            }
            else
            {
                if (player.demo)
                {
                    ChangeLevelState(LevelState.GameOver);
                }
            }
        }
    }
    /// <summary>
    /// On the first call the points are gathered from the tagged parent. A real run only
    /// deactivates them and returns without changing the camera; a demo enables only the first
    /// point. Later calls reset to the first point, and both demo paths put the camera in replay
    /// mode.
    /// </summary>
    private void CacheReplayCamPoints()
    {
        if (replayCamPoints == null || replayCamPoints.Length == 0)
        {
            if (replayPointsParent == null)
            {
                replayPointsParent = GameObject.FindGameObjectWithTag("ReplayPositionsParent");
            }
            if (replayPointsParent == null)
            {
                Debug.Log("ReplayPositionsParent tag yok, replay konumları eksik");
                return;
            }
            if (!player.demo)
            {
                replayPointsParent.SetActive(false);
                return;
            }
            else
            {
                replayPointsParent.SetActive(true);
                // Inactive points are included, since the parent was just activated and children
                // may still be off.
                replayCamPoints = replayPointsParent.GetComponentsInChildren<ReplayCameraPoint>(true);
                if (replayCamPoints != null && replayCamPoints.Length != 0)
                {
                    for (int i = 0; i < replayCamPoints.Length; i++)
                    {
                        replayCamPoints[i].enabled = false;
                    }
                    currentReplayPointInd = 0;
                    replayCamPoints[currentReplayPointInd].enabled = true;
                }
            }
        }
        else
        {
            // Once the last point has been passed the index is past the array (see OnReplayTrigger).
            if (currentReplayPointInd < replayCamPoints.Length)
                replayCamPoints[currentReplayPointInd].enabled = false;
            currentReplayPointInd = 0;
            replayCamPoints[currentReplayPointInd].enabled = true;
        }
        vehicleCameraController.SetReplayCamPoint(replayCamPoints[currentReplayPointInd]);
        vehicleCameraController.SetCamMode(CamMode.REPLAY);
        FixCamera();
    }
    public int currentReplayPointInd;
    [SerializeField]
    private ReplayCameraPoint[] replayCamPoints;
    [SerializeField]
    private GameObject replayPointsParent;
    /// <summary>
    /// License courses and a missing camera ignore replay triggers.
    /// </summary>
    public void OnReplayTrigger()
    {
        if (gameMode == typeof(LicenseMode))
        {
            return;
        }
        if (vehicleCameraController == null)
        {
            return;
        }
        // After the last point the index runs past the array, nothing more is enabled and later
        // triggers return here. This handler only advances; the reset happens in
        // CacheReplayCamPoints.
        if (currentReplayPointInd >= replayCamPoints.Length)
            return;
        // Only one point is enabled at a time, so the next trigger comes from the following point.
        replayCamPoints[currentReplayPointInd].enabled = false;
        currentReplayPointInd++;
        if (replayCamPoints.Length > currentReplayPointInd)
        {
            replayCamPoints[currentReplayPointInd].enabled = true;
            vehicleCameraController.SetReplayCamPoint(replayCamPoints[currentReplayPointInd]);
        }
    }

    private List<Achievement> runtimeAchievements = new List<Achievement>();
    private List<Achievement> gameOverAchievements = new List<Achievement>();
    /// <summary>
    /// Completed achievements and those tied to another mode are skipped; a null mode type means
    /// any mode. Each achievement goes into one list, chosen by its first Runtime or GameOver
    /// condition: conditions GameOver then Runtime put it only in the game-over list.
    /// </summary>
    private void PrepareAchievements()
    {
        runtimeAchievements = new List<Achievement>();
        gameOverAchievements = new List<Achievement>();
        for (int i = 0; i < GameManager.Instance.achievements.Count; i++)
        {
            Achievement ach = GameManager.Instance.achievements[i];
            if (ach.completed)
                continue;
            if (ach.mode.Type != null && ach.mode.Type != GameManager.Instance.currentGameMode)
                continue;
            for (int c = 0; c < ach.conditions.Count; c++)
            {
                AchieveCondition cond = ach.conditions[c];
                if (cond.checkTime == AchievementCheckTime.Runtime)
                {
                    runtimeAchievements.Add(ach);
                    break;
                }
                else if (cond.checkTime == AchievementCheckTime.GameOver)
                {
                    gameOverAchievements.Add(ach);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Feeds the six tracked values to the chosen list; Completed is compared as a bool with a
    /// dummy score of 0.
    /// </summary>
    private void CheckAchievements(AchievementCheckTime checkTime, float lapTime)
    {
        CheckAchievement(checkTime, AchievementParameter.Drift, stat.drift, false);
        CheckAchievement(checkTime, AchievementParameter.Distance, stat.distance, false);
        CheckAchievement(checkTime, AchievementParameter.Speed, vehicleController.currentSpeedKMH, false);
        CheckAchievement(checkTime, AchievementParameter.Rank, stat.rank, false);
        CheckAchievement(checkTime, AchievementParameter.LapTime, lapTime, false);
        CheckAchievement(checkTime, AchievementParameter.Completed, 0, stat.completed);
    }
    /// <summary>
    /// Marks every matching condition that passes and completes the achievement once all its
    /// conditions report ok. After completion, later conditions of that achievement are not checked
    /// in this call.
    /// </summary>
    public void CheckAchievement(AchievementCheckTime checkTime, AchievementParameter m_param, float m_score, bool boolScore)
    {
        List<Achievement> checkAchievements = checkTime == AchievementCheckTime.Runtime ? runtimeAchievements : gameOverAchievements;

        for (int i = 0; i < checkAchievements.Count; i++)
        {
            Achievement achieve = checkAchievements[i];
            bool set = false;
            for (int j = 0; j < achieve.conditions.Count; j++)
            {
                if (set)
                    break;

                AchieveCondition condition = achieve.conditions[j];
                if (condition.checkTime == checkTime)
                {
                    if (condition.parameter == m_param)
                    {
                        bool ok = CompareAchievementCondition(condition.score, m_score, condition.boolValue, boolScore, condition.comparer);
                        if (ok)
                        {
                            condition.SetOk();
                            if (achieve.IsOk())
                            {
                                GameManager.Instance.CompleteAchievement(achieve);
                                set = true;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Compares the user value on the left of each operator. With target 100 and user 100, only
    /// BuyukEsit, KucukEsit and Esit succeed; Boolean compares the flags, and an unknown operator
    /// returns false.
    /// </summary>
    public bool CompareAchievementCondition(float m_achievementScore, float m_userScore, bool m_achievementBool, bool m_userBool, CustomOperator comparer)
    {
        switch (comparer)
        {
            case CustomOperator.Buyuk:
                return m_userScore > m_achievementScore;
            case CustomOperator.BuyukEsit:
                return m_userScore >= m_achievementScore;
            case CustomOperator.Kucuk:
                return m_userScore < m_achievementScore;
            case CustomOperator.KucukEsit:
                return m_userScore <= m_achievementScore;
            case CustomOperator.Esit:
                return m_userScore == m_achievementScore;
            case CustomOperator.Boolean:
                return m_userBool == m_achievementBool;
        }
        return false;
    }

    /// <summary>
    /// Signs are used only in Training and Career, and other modes deactivate them. Each trigger
    /// gets its position as index and starts disabled except the first, and OnSignTriggered enables
    /// the trigger at the reported index.
    /// </summary>
    private void CacheSigns()
    {
        var signObj = GameObject.FindGameObjectWithTag("Signs");
        if (signObj != null)
        {
            if (gameMode != typeof(Training) && gameMode != typeof(Career))
            {
                signObj.SetActive(false);
                return;
            }
            signs = signObj.GetComponentsInChildren<SignTrigger>();
            if (signs == null || signs.Length == 0)
                return;
            int ind = 0;
            foreach (SignTrigger sign in signs)
            {
                sign.ind = ind;
                ind++;
                sign.enabled = false;
            }

            if (signs != null && signs.Length != 0)
            {
                signs[0].enabled = true;
            }
        }
    }

    /// <summary>
    /// Enables the sign trigger at currentInd and queues the matching UI sign for ShowSigns; sign
    /// types without a match queue nothing.
    /// </summary>
    public void OnSignTriggered(SignType sign, int currentInd)
    {
        if (gameMode != typeof(Training) && gameMode != typeof(Career))
            return;
        currentSign = signs[currentInd];
        currentSign.enabled = true;
        if (sign == SignType.EasyLeft)
        {
            activeSignList.Add(easyLeft);
        }
        else if (sign == SignType.MediumLeft)
        {
            activeSignList.Add(mediumLeft);
        }
        else if (sign == SignType.HardLeft)
        {
            activeSignList.Add(hardLeft);
        }
        else if (sign == SignType.EasyRight)
        {
            activeSignList.Add(easyRight);
        }
        else if (sign == SignType.MediumRight)
        {
            activeSignList.Add(mediumRight);
        }
        else if (sign == SignType.HardRight)
        {
            activeSignList.Add(hardRight);
        }
    }
    public SignTrigger[] signs;
    SignTrigger currentSign;
    List<GameObject> activeSignList = new List<GameObject>();

    /// <summary>
    /// Runs every frame until stopped. Each pass takes the queued signs and replaces the queue, so
    /// signs queued outside play are dropped. During play each sign fades in, stays about a second,
    /// slides left if another follows, then fades out.
    /// </summary>
    IEnumerator ShowSigns()
    {
        if (signs == null || signs.Length == 0)
            yield break;
        for (; ; )
        {
            List<GameObject> queuedSigns = new List<GameObject>();
            if (activeSignList != null && activeSignList.Count != 0)
            {
                queuedSigns = activeSignList;
                activeSignList = new List<GameObject>();
            }
            if (isPlayingState)
            {
                if (queuedSigns.Count > 0)
                {
                    int i = 0;
                    foreach (GameObject s in queuedSigns)
                    {
                        s.transform.localPosition = Vector3.zero;
                        TweenAlpha.Begin(s, 0.2f, 1.0f, 0.0f);
                        yield return Yielders.Get(1f);
                        try
                        {
                            // For the last sign the index lookup throws and the catch skips the
                            // slide, so only signs followed by another one slide aside.
                            if (queuedSigns[i + 1] != null && queuedSigns.Count > 0)
                            {
                                TweenPosition.Begin(s, 0.3f, new Vector3(-165f, 0, 0));
                            }
                        }
                        catch
                        {
                        }
                        TweenAlpha.Begin(s, 1f, 0f, 0f);
                        i++;
                    }
                    queuedSigns = new List<GameObject>();
                }
            }
            yield return null;
        }
    }

    [Space(5)]
    private LicenseManager licenseManager;
    //LICENSE
    const string lisansManagerYok = "LisansManager yok";

    /// <summary>
    /// Set per mode in ModeGameOver and read by GameOverEffect; demo endings reuse whatever value
    /// it already holds.
    /// </summary>
    bool success;
    /// <summary>
    /// Excluded from the next checkpoint pick so the checkpoint never respawns in place, except
    /// through the empty-candidate fallback.
    /// </summary>
    Transform lastCheckpoint;
}
