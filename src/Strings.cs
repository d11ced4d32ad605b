/*
 * Collects the game's fixed user-facing texts and the server's error codes, and maps an error code
 * to a message. The serverErrors list gathers the codes, three of them through the same constants
 * GetServerErrorMsg switches on, so editing those constants changes both. Texts holding %rep_me0%
 * are returned unmodified, and the token is left for the caller to replace. serverErrors is a
 * public mutable list, so code elsewhere can add or remove codes.
 */
using System.Collections.Generic;

/// <summary>
/// Every text is const, which lets error codes serve as switch case labels in GetServerErrorMsg,
/// something a static readonly field could not do.
/// </summary>
public class Strings {
	/// <summary>
	/// PAINTED begins with PAINT, so a prefix check against paint_text would match both.
	/// </summary>
	public const string painted_text = "PAINTED";
	public const string paint_text = "PAINT";
	public const string insufficient_funds = "Insufficient funds";
	public const string overrideButton = "Override";
	public const string laterButton = "Later";
	public const string unknownTxt = "Unknown";
	public const string payment_cancelled_title = "PAYMENT CANCELLED";
	public const string payment_failed_title = "PAYMENT FAILED";
	public const string payment_succeed_title = "PAYMENT SUCCESSFUL";
	public const string payment_failed_msg = "The purchase has been failed";
	public const string payment_succeed_msg = "The purchase has been successful.";
	public const string payment_cancelled_msg = "The purchase has been cancelled.";
	public const string updating_funds = "Updating funds...";
	public const string reset_profile_title = "RESET PROFILE";
	/// <summary>
	/// Embedded \n breaks split this prompt into separate lines, with a blank line before the
	/// question.
	/// </summary>
	public const string profile_will_reset_msg = "You will lose all your local data.\nThis operation cannot be undone.\n\nWould you like to proceed?";
	public const string resetting_profile = "Deleting data...";
	public const string creating_new_profile = "Creating new profile...";
	public const string profile_resetted = "Your game data has been deleted.";
	public const string reset_button = "Reset";
	public const string cancel_button = "Cancel";
	public const string choose_profile = "CHOOSE PROFILE";
	public const string login_error_title = "LOGIN ERROR";
	/// <summary>
	/// Like each text here that has a slot, this holds exactly one %rep_me0% token, so a single
	/// replacement fills it.
	/// </summary>
	public const string login_error_msg = "You must login as %rep_me0% or reset you profile.";
	public const string login_with_any_service_msg = "Please login with any service.";
	public const string connecting_to_server = "Connecting to server...";
	public const string sync_from_server = "Syncing your account...Please wait..";
	public const string sync_from_server2 = "Updating your account...Please wait...";
	public const string processing_operation = "Processing...Please wait...";
	/// <summary>
	/// The \n puts the button label on two lines.
	/// </summary>
	public const string show_local_profile_button = "Show Local\nProfile";
	public const string show_remote_profile_button = "Show Remote\nProfile";
	public const string connecting_to_store = "Connecting to store...";
	public const string warning_title = "WARNING";
	public const string okay_title = "OKAY";
	public const string unexpected_error_msg = "An unexpected error ocurred.";
	public const string sorry_title = "SORRY!";
	public const string prev_season_msg = "Please finish %rep_me0% events first.";
	public const string get_license_msg = "You have to get one license at least.";
	public const string passed_license = "You have passed License %rep_me0%!";
	/// <summary>
	/// wrongBundleError, emptyWWWError and wrongTokenError are error codes, not display text: they
	/// are entries of serverErrors and case labels in GetServerErrorMsg.
	/// </summary>
	public const string wrongBundleError = "BUNDLE_HATALI";
	public const string emptyWWWError = "EKSIK_BILGI";
	public const string wrongTokenError = "TOKEN_HATALI";
	public const string never_time = "Never";
	public const string time_text = "Time";
	/// <summary>
	/// The \n breaks this label into two lines, unlike extended_time_text, which stays on one.
	/// </summary>
	public const string time_extended_text = "TIME\nEXTENDED";
	public const string extended_time_text = "EXTENDED TIME";
	public const string TIME = "TIME";
	public const string drift_text = "DRIFT";
	/// <summary>
	/// Holds the same value as drift_text, so both render identically.
	/// </summary>
	public const string drift_text_upper = "DRIFT";
	public const string overtake_text = "OVERTAKE";
	public const string distance_text = "DISTANCE";
	public const string position_text = "POSITION";
	public const string missions_text = "MISSONS";
	public const string loading_small = "Now Loading...\nPlease Wait";
	public const string garage_loading = "Garage loading...";
	public const string please_wait = "Please wait...";
	public const string demo_playing_text = "DEMO";
	public const string replaying_text = "REPLAY";
	public const string rate_us_title = "RATE US";
	public const string rate_us_msg = "Do you enjoy the game?";
	public const string today_text = "TODAY";
	public const string yesterday_text = "YESTERDAY";
	public const string caution_title = "CAUTION!";
	public const string confirm_button = "Confirm";
	public const string remote_data_will_overwrite = "Save your current progress on server?";
	public const string local_data_will_overwrite = "Download the save from server and overwrite your current progress?";
	public const string leaderboard_not_found = "There is no score on this table.";
	public const string no_connection_title = "CONNECTION ERROR";
	public const string no_connection_msg = "Please check your internet connection.";
	public const string server_bussy_msg = "Server is bussy. Please try again after %rep_me0%.";
	public const string sync_completed_msg = "Account sync completed.";
	public const string uploaded_data_msg = "Account data uploaded.";
	public const string remote_profile_found_title = "REMOTE PROFILE FOUND";
	public const string best_pos_text = "BEST RANK";
	public const string preparing_rewarded_video = "Preparing video... Please wait...";
	public const string invite_cancelled_msg = "Invite operation cancelled.";
	public const string invite_success_msg = "Your invitation has been sent to %rep_me0% friends successfuly";
	public const string operation_cancelled_title = "OPERATION CANCELLEd";
	public const string invite_friend_popup_title = "INVITE FRIENDS";
	public const string invite_friend_popup_msg = "\nYou will earn %rep_me0% coins for each friend who accepts your invitation.\n\nContinue?";
	public const string need_coins_popup_title = "NEED COINS?";
	public const string need_coins_popup_msg = "Would you like to earn free coins?";
	public const string you_earn_invite_coins_title = "CONGRATULATIONS!";
	public const string you_earn_invite_coins_msg = "You earn %rep_me0% coins from friends you invited.";
	public const string recording_text = "Recording";
	public const string paused_text = "PAUSED";
	public const string crash_text = "CRASH";
	public const string game_over_title = "GAME OVER";
	public const string thank_you_title = "THANK YOU!";
	public const string we_will_better_msg = "Thank you for your feedback.";
	public const string license_required = "License %rep_me0% required.";
	public const string perfect_text = "PERFECT";
	public const string excellent_text = "EXCELLENT";
	public const string outstanding_text = "OUTSTANDING";

	private static Dictionary<string, int> wg;

	// Tüm olası server hataları
	public static List<string> serverErrors = new List<string> {
		emptyWWWError,
		"KAYNAK_TANIMLANAMADI",
		"GIRIS_YAPILAN_KAYNAK_BULUNAMADI",
		"KULLANICI_BULUNAMADI",
		"FARKLI_KULLANICI",
		wrongTokenError,
		"JSON_COZULEMEDI",
		"PROGRESS_BULUNAMADI",
		"ARKADAS_BULUNAMADI",
		wrongBundleError,
		"SATIS_ONAYLANMADI",
		"ESKI_SATIS",
		"IMZA_UYGUN_DEGIL",
		"MEYDAN_OKUMA_ZATEN_VAR",
		"MEYDAN_OKUYAN_BULUNAMADI",
		"MEYDAN_OKUNAN_BULUNAMADI",
		"MEYDAN_OKUMA_BULUNAMADI",
		"MEYDAN_OKUMA_DATA_BULUNAMADI",
		"MEYDAN_OKUMA_KAYDEDILEMEDI",
		"MEYDAN_OKUMA_ZATEN_VAR",
		"MEYDAN_OKUNACAK_KIMSE_YOK",
		"REPLAY_DATA_YOK",
		"YENI_MEYDAN_OKUMA_YOK",
		"ARKADAS_KODU_HATALI",
		"ARKADAS_ZATEN_EKLI",
		"KENDINI_EKLEYEMEZSIN",
		"SQL_HATASI",
		"MEYDAN_OKUMA_SONUCU_ZATEN_VAR"
	};

	/// <summary>
	/// Maps a server code to a display message. Four codes give unexpected_error_msg,
	/// KULLANICI_BULUNAMADI gives a fixed string, and every other input gives string.Empty, so
	/// GetServerErrorMsg("ESKI_SATIS") returns "An unexpected error ocurred." while
	/// GetServerErrorMsg("JSON_COZULEMEDI") returns an empty string.
	/// </summary>
	public static string GetServerErrorMsg(string server_msg){
		// A null argument matches no case label and falls to default, so it also yields
		// string.Empty.
		switch (server_msg) {
		// The explicit empty-string cases return the same as default, so removing them would not
		// change the result.
		case emptyWWWError:
			return string.Empty;
		case "KAYNAK_TANIMLANAMADI":
			return string.Empty;
		case "GIRIS_YAPILAN_KAYNAK_BULUNAMADI":
			return string.Empty;
		case "KULLANICI_BULUNAMADI":
			// Returns the literal text user_not_found_msg, which is not a constant of this class.
			return "user_not_found_msg";
		case wrongTokenError:
			return string.Empty;
		case "PROGRESS_BULUNAMADI":
			return string.Empty;
		case wrongBundleError:
			return string.Empty;
		case "IMZA_UYGUN_DEGIL":
			return unexpected_error_msg;
		case "SATIS_ONAYLANMADI":
			return unexpected_error_msg;
		case "ESKI_SATIS":
			return unexpected_error_msg;
		// SATIS_BOS_DONDU is handled here but is not an entry of serverErrors, so a membership
		// check on that list would not find it.
		case "SATIS_BOS_DONDU":
			return unexpected_error_msg;
		case "SQL_HATASI":
			return string.Empty;
		// Reached by codes from serverErrors that are not listed above, such as JSON_COZULEMEDI,
		// and by any other text.
		default: // others
			return string.Empty;
		}
	}
}
