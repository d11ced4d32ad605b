/*
 * A season button in the career menu. It is locked until the previous season is complete and needs
 * the license for its vehicle class. It shows a success mark or a pulsing race marker, and on
 * click selects the season and opens its window.
 */
using UnityEngine;

public class SeasonNode : MenuButton {
	[SerializeField]
	UIWidget body;

	[SerializeField]
	GameObject locked;

	[SerializeField]
	ScaleTweener race;

	[SerializeField]
	UISprite img;

	[SerializeField]
	LicenseUIObj licenseUIObj;

	[SerializeField]
	GameObject success;

	public override void OnEnable () {
		base.OnEnable ();
	}
	
	bool isLocked;
	Season season;

	License license;

	/// <summary>
	/// Starts true and only changes when a license is found for the class.
	/// </summary>
	bool hasLicense = true;

	public void Set (Season m_season, WindowUI window){
		season = m_season;
		img.atlas = season.menuAtlas;
		img.spriteName = season.menuSpriteName;
		// The first season has no previous one and is never locked.
		Season prevSeason = GameManager.Instance.GetPrevSeason(ref season);
		isLocked = false;
		if (prevSeason != null) {
			isLocked = !prevSeason.GetCompleted();
		}

		locked.SetActive(isLocked);
		body.alpha = isLocked? 0.3f : 1f;

		license = GameManager.Instance.licenseDB.FindLicense(season.vehicleClass);
		if(license != null){
			licenseUIObj.Set(license);
			hasLicense = license.completed;
		}

		windowUI = window;
		// Stores the window so the parameterless Set and the base click can use it.
		this.window = window.window;

		bool completed = season.GetCompleted();
		success.SetActive(completed);
		race.gameObject.SetActive(!completed);
		// The race marker pulses only for a season that is both open and incomplete.
		if (!completed && !isLocked) {
			race.Tween(false);
		}
	}

	public void Set () {
		// Reapplies the stored season and window after progress changes.
		Set(season, windowUI);
	}

	public override void OnClick ()
	{
		if (isLocked) {
			return;
		}
		// Checked after the lock, so a locked season shows no license message.
		if(!hasLicense){
			licenseUIObj.ShowRequiredMsg();
			return;
		}
		base.OnClick();
		MenuManager.Instance.selectedSeason = season;
	}
}
