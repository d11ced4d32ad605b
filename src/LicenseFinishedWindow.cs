/*
 * Shows the license-passed screen. Open hides the cup and stores the course, then sets the
 * localized message with the current license name. It opens the window, shows the card for that
 * license and starts the passed sound. BackButtonClicked hands the stored course to the parent
 * LicenseUIManager to reopen its detail view.
 */
using UnityEngine;
using System;

public class LicenseFinishedWindow : MonoBehaviour {

	[SerializeField] UILabel licenseName;

	MenuTree m_menuTree;
	MenuTree menuTree { get {
		if (m_menuTree == null) { m_menuTree = GetComponent<MenuTree> (); }
			return m_menuTree;
		} }

	LicenseUIManager m_manager;
	LicenseUIManager manager { get {
		if (m_manager == null) { m_manager = GetComponentInParent<LicenseUIManager> (); }
			return m_manager;
		} }

	LicenseCourseObj lastCourse;

	[Serializable, SerializeField]
	class LicenseCard {
		public string licenseName;
		public GameObject licenseCard;
	}

	/// <summary>
	/// Defaults to four entries, but the array serialized in the editor replaces this.
	/// </summary>
	[SerializeField] LicenseCard[] licenseCards = new LicenseCard[4];

	public void Hide () {
		AudioController.Instance.LicensePassed (false);
		gameObject.SetActive (false);
	}

	public void Open (ref LicenseCourseObj obj) {
		LevelManager.Instance.HideCup ();

		lastCourse = obj;
		licenseName.text = Custom.GetLocalizeStr ("You have passed License %rep_me0%!", GameManager.Instance.currentLicense.licenseName);
		
		if (menuTree == null)
			gameObject.SetActive (true);
		else menuTree.Open (false);

		// Cards match by exact license name and every other card is hidden, so a name with no card
		// leaves all of them hidden.
		foreach (var card in licenseCards) {
			if (card.licenseName == GameManager.Instance.currentLicense.licenseName) {
				card.licenseCard.SetActive (true);
			} else {
				card.licenseCard.SetActive (false);
			}
		}
		
		AudioController.Instance.LicensePassed (true);
	}

	/// <summary>
	/// Returns early when already inactive, so the sound stop and MenuTree close are not repeated.
	/// </summary>
	public void Close () {
		if (!gameObject.activeSelf) return;

		AudioController.Instance.LicensePassed (false);
		
		if (menuTree == null)
			gameObject.SetActive (false);
		else menuTree.Close (true);
	}

	public void BackButtonClicked () {
		manager.OpenCourseDetail (ref lastCourse);
	}
}
