/*
 * Binds one licence's course data and the user's saved results to the course objects under it. It
 * also tracks the current course and routes course and licence results to LicenseUIManager. Set
 * must first run with a non-null manager, because the UI methods call uiManager directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class LicenseManager : MonoBehaviour
{
	[SerializeField] private LicenseObj licenseObj;
	[SerializeField] private GameObject coursePrefab;
	[SerializeField]
	private bool setted;
	public LicenseCourseObj currentCourseObj;

	public LicenseCourseObj[] courseObjs;
	
	private License license;
	private LicenseUIManager uiManager;
	private bool licenseFinishShown;

	public BetterList<Transform> spawnpoints = new BetterList<Transform>();

	public void Set (LicenseUIManager m_manager = null)
	{
		if (licenseObj == null) {
			return;
		}
		license = licenseObj.license;

		// The manager is taken only once; licenseFinishShown starts as license.completed, so an
		// already completed licence never shows the finish window again.
		if (uiManager == null && m_manager != null) 
		{
			uiManager = m_manager;
			licenseFinishShown = license.completed;
		}

		if (courseObjs == null || courseObjs.Length == 0)
		{
			// Collected from children, inactive ones included, only when the array is empty.
			courseObjs = GetComponentsInChildren<LicenseCourseObj> (true);
		}

		UserLicense userLicense = GameManager.Instance.FindUserLicense(license.vehicleClass);

		for (int i = 0; i < license.courses.Count; i++)
		{
			// Binding stops at the first missing object, and later courses keep their old data.
			if (i >= courseObjs.Length || courseObjs[i] == null){
				Debug.Log("Sahnede eksik kurs var, oluştur");
				break;
			}

			// For example, licence name "B" and i = 0 give "B - 1".
			string  licenseNameNo = string.Format ( "{0} - {1}", license.licenseName, (i+1));

			bool played = license.courses[i].completed;
			float score = 0;
			// Always false at load, so the Won properties stay false until a run calls SetVals.
			bool wonCup = false;
			CupType cup = CupType.Bronz;
			UserLicenseCourse userCourse = null;

			if (userLicense != null)
			{
				userCourse = userLicense.FindCourseByInd(license.courses[i].index);
				if (userCourse != null) {
					score = userCourse.score;
					cup = userCourse.FindBestCup();
				} else {
					// If the user licence exists but has no entry for this course, the course
					// counts as unplayed whatever its completed flag says.
					played = false;
				}
			}

			// Compares the selected course's index with the list position i, so course indexes
			// must match their order in license.courses.
			bool active = GameManager.Instance.currentLicenseCourse.index == i;
			courseObjs[i].Set (license.courses [i], licenseNameNo, score, active, played, cup, wonCup, userCourse);

			if (active) {
				currentCourseObj = courseObjs[i];
			}
		}
	}

	public void ShowCourseDetail()
	{
		uiManager.OpenCourseDetail (ref currentCourseObj);
	}

	public Transform spawnpoint
	{
		get
		{
			return currentCourseObj.playerSpawnpoint;
		}
	}

	public List<LicenseAI> licenseAIs
	{
		get
		{
			return currentCourseObj.course.ais;
		}
	}

	public void CourseFinished (float score, bool wonCup, CupType cup, bool completed, bool crashed)
	{
		
		currentCourseObj.SetVals (score, wonCup, cup, completed,crashed);
		uiManager.OpenCourseResult (ref currentCourseObj);
	}

	public void LicensePassed ()
	{
		// The first call shows the licence-finished window; every later call shows the course
		// detail instead.
		if (!licenseFinishShown) {
			licenseFinishShown = true;
			uiManager.OpenLicenseFinish (ref currentCourseObj);
		} else {
			uiManager.OpenCourseDetail (ref currentCourseObj);
		}
	}

	/// <summary>
	/// Hides the previous course object before showing the chosen one, so only one stays active.
	/// </summary>
	public void SelectCourse (LicenseCourseObj m_courseObj)
	{
		if (currentCourseObj != null) {
			currentCourseObj.Activate (false);
		}
		currentCourseObj = m_courseObj;
		currentCourseObj.Activate (true);
		// The course's AIs start at the points placed under the player's start.
		spawnpoints = new BetterList<Transform> ();
		foreach (Transform point in Custom.GetChildren (currentCourseObj.playerSpawnpoint))
			spawnpoints.Add (point);
		uiManager.Hide ();
	}

	public void GoToNextCourse ()
	{
		// Selects the first course that is not completed; if all are completed, the selection
		// stays as it was. Set(null) then rebinds against it and keeps the existing manager.
		for (int i = 0; i < courseObjs.Length; i++)
		{
			if (!courseObjs[i].course.completed) {
				GameManager.Instance.SelectCourse( courseObjs[i].course );
				break;
			}
		}
		Set (null);
		ShowCourseDetail ();
	}
}
