/*
 * The game's small value sets, grouped in one file. Where the order of the values matters it is
 * said beside the enum.
 */

public enum MissionType {
	TimeTrial,
	Route,
	Distance,
	Drift,
	Overtake,
	Classic = Route // career races: the value RuntimeStat and LevelValues read as Route
}

public enum ScoreType {
	TimeTrial,
	Drift,
	Distance,
	Overtake
}

/// <summary>
/// Best first: a lower value is a better cup (compared with &lt;), Gold is 0.
/// </summary>
public enum CupType {
	Gold,
	Silver,
	Bronz
}

/// <summary>
/// Parsed by name from the store's asset "tip" strings.
/// </summary>
public enum PriceType {
	Money,
	Gold
}

public enum Operation {
	Add,
	Sub,
	Equal
}

public enum LevelState {
	Initialize,
	Intro,
	Started,
	Timeout,
	GameOver
}

public enum SignType {
	EasyLeft,
	MediumLeft,
	HardLeft,
	EasyRight,
	MediumRight,
	HardRight
}

public enum ReplayState {
	Paused,
	Playbacking,
	PlaybackFinished,
	Aborted
}

public enum RecordingState {
	Stopped,
	Recording
}

/// <summary>
/// The race camera steps to the next mode with ++, so the order is the cycle: TPS, FPS, REPLAY.
/// </summary>
public enum CamMode {
	TPS,
	FPS,
	REPLAY
}

/// <summary>
/// Contiguous from 0, lowest first: the options step through them by index.
/// </summary>
public enum GraphicQuality {
	LOW,
	HIGH
}

/// <summary>
/// Contiguous from 0, lowest first: the options step through them by index.
/// </summary>
public enum ScreenResolution {
	LOW,
	HIGH
}

public enum Resolutions {
	R16_10,
	R5_3,
	R3_2,
	R4_3,
	R16_9
}

public enum LicenseMissionType {
	Race,
	Brake
}

public enum AchievementCheckTime {
	Runtime,
	GameOver
}

/// <summary>
/// Whether a condition's score is reached in a single race or as a total over races.
/// </summary>
public enum AchievementScoreType {
	Single,
	Total
}

/// <summary>
/// The race figures an achievement condition measures.
/// </summary>
public enum AchievementParameter {
	Drift,
	Distance,
	Speed,
	Rank,
	LapTime,
	Crashes,
	Completed
}

public enum CustomOperator {
	Buyuk,
	BuyukEsit,
	Kucuk,
	KucukEsit,
	Esit,
	Boolean
}

public enum VehiclePaintStyle {
	Color,
	Sticker
}

/// <summary>
/// The class of a vehicle, its licence and its season.
/// </summary>
public enum VehicleClass {
	A,
	B,
	C
}

public enum DriftPrizeType {
	Perfect,
	Excellent,
	Outstanding
}

/// <summary>
/// SemiAuto 0, Manual 1, TiltAuto 2, TiltManual 3 as Custom.CtrlToSprite reads them.
/// </summary>
public enum Control {
	SemiAuto,
	Manual,
	TiltAuto,
	TiltManual,
	Analog
}

public enum ControlButtonType {
	Throttle,
	Steer,
	Handbrake
}

/// <summary>
/// The name is sent to the game server.
/// </summary>
public enum SocialMediaName {
	GameServices,
	NONE
}

public enum SocialPlatform {
	Android,
	iOS,
	Both
}

/// <summary>
/// The name is sent to the game server as the sync direction.
/// </summary>
public enum ServerSyncType {
	Read,
	Write
}

public enum SyncDataType {
	All,
	Finance,
	Vehicles,
	Statics,
	Events,
	EventRanks,
	Licenses
}

public enum SyncType {
	Local,
	Remote
}

public enum PurchaseState {
	Successful,
	Failed,
	Cancelled
}

public enum TopMsgType {
	Error,
	Info
}

public enum DailyRewardType {
	Coin,
	Car
}

/// <summary>
/// Parsed by name from the store's product "tip" strings: every product is a coin pack.
/// </summary>
public enum UrunTipi {
	Coin
}

/// <summary>
/// Parsed by name from the free offers' "enumTip" strings; one offer of each kind can be used.
/// </summary>
public enum FreeOperation {
	Like,
	Follow
}
