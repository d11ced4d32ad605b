/*
 * Wraps Firebase Analytics in one persistent singleton, with a method for each gameplay moment.
 * Each method logs a single event whose parameters come straight from its arguments. Integer
 * arguments are cast to long for the numeric Parameter values. Awake keeps only the first instance
 * and marks it DontDestroyOnLoad, so callers can reach Instance across scene loads.
 */
using UnityEngine;
using Firebase.Analytics;

public class FirebaseManager : MonoBehaviour {
	public static FirebaseManager Instance;

	void Awake () {
		if (Instance != null && Instance != this) {
			Destroy (gameObject);

			return;
		}

		Instance = this;

		DontDestroyOnLoad (gameObject);
	}
		
	/// <summary>
	/// Sends the vehicle id under the standard character key and the price as the value.
	/// </summary>
	public void VehicleUnlocked(string vehicleId, int price) {
		FirebaseAnalytics.LogEvent ("Unlock_Vehicle",
			new Parameter(FirebaseAnalytics.ParameterCharacter, vehicleId),
			new Parameter(FirebaseAnalytics.ParameterValue, (long) price)
		);
	}

	/// <summary>
	/// Reports a purchase as the standard earn-virtual-currency event, with itemId used as the
	/// currency name.
	/// </summary>
	public void ItemPurchased(string itemId, int currency) {
		FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventEarnVirtualCurrency,
			new Parameter(FirebaseAnalytics.ParameterVirtualCurrencyName, itemId),
			new Parameter(FirebaseAnalytics.ParameterValue, (long) currency)
		);
	}

	/// <summary>
	/// The paint style enum is sent by name through ToString.
	/// </summary>
	public void VehiclePainted(string vehicleId, VehiclePaintStyle style, int price) {
		FirebaseAnalytics.LogEvent ("Paint_Vehicle", 
			new Parameter(FirebaseAnalytics.ParameterCharacter, vehicleId),
			new Parameter("paint_type", style.ToString()),
			new Parameter(FirebaseAnalytics.ParameterValue, (long) price)
		);
	}

	/// <summary>
	/// Reuses the standard level-up event; the upgrade level goes in the level key.
	/// </summary>
	public void VehicleUpgraded(string vehicleId, int level, int price) {
		FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventLevelUp, 
			new Parameter(FirebaseAnalytics.ParameterCharacter, vehicleId),
			new Parameter(FirebaseAnalytics.ParameterLevel, (long) level),
			new Parameter(FirebaseAnalytics.ParameterValue, (long) price)
		);
	}

	public void NewGameStarted(string mode, string track, string vehicleId, int vehicleLevel) {
		FirebaseAnalytics.LogEvent ("New_Game_Started", 
			new Parameter("game_mode", mode),
			new Parameter("game_track", track),
			new Parameter(FirebaseAnalytics.ParameterCharacter, vehicleId),
			new Parameter(FirebaseAnalytics.ParameterLevel, (long) vehicleLevel)
		);
	}

	/// <summary>
	/// Round, score and earnings are logged under custom names next to the standard level and score
	/// keys; BonusRoundFinished and GameOver follow the same layout with their own round key.
	/// </summary>
	public void RoundFinished(string mode, string track, string vehicleId, int round, long score, int vehicleLevel, int totalEarned) {
		FirebaseAnalytics.LogEvent ("Round_Finished", 
			new Parameter("game_mode", mode),
			new Parameter("game_track", track),
			new Parameter("finished_round", (long) round),
			new Parameter(FirebaseAnalytics.ParameterCharacter, vehicleId),
			new Parameter(FirebaseAnalytics.ParameterLevel, (long) vehicleLevel),
			new Parameter(FirebaseAnalytics.ParameterScore, score),
			new Parameter("pts", (long) totalEarned)
		);
	}

	public void BonusRoundFinished(string mode, string track, string vehicleId, int round, long score, int vehicleLevel, int totalEarned) {
		FirebaseAnalytics.LogEvent ("Bonus_Round_Finished", 
			new Parameter("game_mode", mode),
			new Parameter("game_track", track),
			new Parameter("finished_bonus_round", (long) round),
			new Parameter(FirebaseAnalytics.ParameterCharacter, vehicleId),
			new Parameter(FirebaseAnalytics.ParameterLevel, (long) vehicleLevel),
			new Parameter(FirebaseAnalytics.ParameterScore, score),
			new Parameter("pts", (long) totalEarned)
		);
	}

	public void GameOver(string mode, string track, string vehicleId, int round, long score, int vehicleLevel, int totalEarned) {
		FirebaseAnalytics.LogEvent ("Game_Over", 
			new Parameter("game_mode", mode),
			new Parameter("game_track", track),
			new Parameter("game_over_round", (long) round),
			new Parameter(FirebaseAnalytics.ParameterCharacter, vehicleId),
			new Parameter(FirebaseAnalytics.ParameterLevel, (long) vehicleLevel),
			new Parameter(FirebaseAnalytics.ParameterScore, score),
			new Parameter(FirebaseAnalytics.EventEarnVirtualCurrency, (long) totalEarned)
		);
	}

	/// <summary>
	/// Uses the single-parameter overload, so the event carries only the Screen value.
	/// </summary>
	public void LogScreen(string screen) {
		FirebaseAnalytics.LogEvent ("Current_Screen", "Screen", screen);
	}

	/// <summary>
	/// Sets the user id and username property first, then logs the login event; the sign-up method
	/// is always the literal Google.
	/// </summary>
	public void Login(string user_id, string username) {
		FirebaseAnalytics.SetUserId (user_id);
		FirebaseAnalytics.SetUserProperty ("username", username);

		FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventLogin, 
			new Parameter(FirebaseAnalytics.UserPropertySignUpMethod, "Google")
		);
	}

	public void CareerFinished(string seasonName, string eventName, string completed) {
		FirebaseAnalytics.LogEvent ("Career_Finished", 
			new Parameter("event_name", seasonName),
			new Parameter("race_name", eventName),
			new Parameter("completed", completed)
		);
	}

	public void LicenseStarted(string lisansName, string courseName) {
		FirebaseAnalytics.LogEvent ("License_Started", 
			new Parameter("license_name", lisansName),
			new Parameter("course_name", courseName)
		);
	}

	public void LicenseFailed(string lisansName, string courseName) {
		FirebaseAnalytics.LogEvent ("License_Failed", 
			new Parameter("license_name", lisansName),
			new Parameter("course_name", courseName)
		);
	}

	public void LicenseCourseFinished(string lisansName, string courseName) {
		FirebaseAnalytics.LogEvent ("License_Course_Success", 
			new Parameter("license_name", lisansName),
			new Parameter("course_name", courseName)
		);
	}

	public void LicenseFinished(string lisansName) {
		FirebaseAnalytics.LogEvent ("License_Success", 
			new Parameter("license_name", lisansName)
		);
	}

	/// <summary>
	/// Local time as text in the dd/MM/yyyy HH:mm:ss pattern; the "/" in a .NET custom format is
	/// replaced by the current culture's date separator.
	/// </summary>
	public void UserExit() {
		string dateTime	= System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");

		FirebaseAnalytics.LogEvent ("User_Exit", 
			new Parameter("date_time", dateTime)
		);
	}
}
