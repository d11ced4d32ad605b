/*
 * Shows one licence window at a time. Every Open method activates this object, closes all four
 * windows through Reset and then opens the requested one, while Hide hides all four and
 * deactivates the object. Unity also calls a method named Reset in the editor when the component
 * is added or reset.
 */
using UnityEngine;

public class LicenseUIManager : MonoBehaviour
{
	[SerializeField]
	private LicenseCourseDetailWindow detailWindow;
	[SerializeField]
	private LicenseCourseResultWindow resultWindow;
	[SerializeField]
	private LicenseFinishedWindow licenseFinishedWindow;
	[SerializeField]
	private LicenseBonusWindow licenseBonusWindow;

	void Reset ()
	{
		detailWindow.Close ();
		resultWindow.Close ();
		licenseFinishedWindow.Close ();
		licenseBonusWindow.Close ();
	}

	public void OpenCourseDetail (ref LicenseCourseObj obj)
	{
		gameObject.SetActive (true);

		Reset ();
		detailWindow.Open (obj);
		// Only the course detail view also lowers the level soundtrack volume.
		AudioController.Instance.DecreaseLevelSoundtrackVolume (false, 0.1f);
	}

	public void OpenCourseResult (ref LicenseCourseObj obj)
	{
		gameObject.SetActive (true);

		Reset ();
		resultWindow.Open (ref obj);
	}

	public void OpenLicenseFinish (ref LicenseCourseObj obj)
	{
		gameObject.SetActive (true);

		Reset ();
		licenseFinishedWindow.Open (ref obj);
	}

	public void OpenLicenseBonus ()
	{
		gameObject.SetActive (true);

		Reset ();
		licenseBonusWindow.Open ();
	}

	public void NextButtonClicked ()
	{
		// Goes through LevelManager rather than calling a LicenseManager directly.
		LevelManager.Instance.GoToNextCourse ();
	}

	public void Hide ()
	{
		detailWindow.Hide ();
		resultWindow.Hide ();
		licenseFinishedWindow.Hide ();
		licenseBonusWindow.Hide ();

		gameObject.SetActive (false);
	}
}
