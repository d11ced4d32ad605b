using UnityEngine;

/// <summary>
/// The player's social services, reached from UserBase.social. Only the game services
/// (Android_GameServices) exist: every call for SocialMediaName.GameServices hands on to
/// gameServices, and any other service counts as finished and not logged in.
/// </summary>
public class SocialManager {
	public GSObject gameServices = new Android_GameServices();

	public bool isServiceLoggedIn {
		get {
			return isGSLoggedIn;
		}
	}

	public bool isGSLoggedIn {
		get {
			return gameServices.IsUserLoggedIn();
		}
	}

	public void Init () {
		gameServices.Init();
	}

	public void Login ( SocialMediaName media ) {
		if ( media == SocialMediaName.GameServices ) {
			gameServices.Login();
		}
	}

	public void Logout ( SocialMediaName media ) {
		if ( media == SocialMediaName.GameServices ) {
			gameServices.Logout();
		}
	}

	public bool isLoginFinished ( SocialMediaName media ) {
		if ( media == SocialMediaName.GameServices ) {
			return gameServices.isLoginFinished;
		}
		return true;
	}

	public bool isLoggedIn ( SocialMediaName media ) {
		if ( media == SocialMediaName.GameServices ) {
			return gameServices.IsUserLoggedIn();
		}
		return false;
	}

	public ServiceUserProfile serviceProfile ( SocialMediaName media ) {
		if ( media == SocialMediaName.GameServices ) {
			return gameServices.profile;
		}
		return null;
	}
}
