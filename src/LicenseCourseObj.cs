/*
 * Holds one licence course in the scene: its spawnpoint, starting waypoint and the state of its
 * runs. LicenseManager.Set loads saved data through Set, and SetVals records a finished run. The
 * Won properties read the latest run's cup, while the has properties read cups saved for the user.
 */
using UnityEngine;

public class LicenseCourseObj : MonoBehaviour
{
	public LicenseCourse course;
	public Transform playerSpawnpoint;
	public int startWaypointIndex;
	[SerializeField]
	private Transform finishTrigger;

	[HideInInspector]
	public string licenseNameNo;
	[HideInInspector]
	public float score;
	[HideInInspector]
	public CupType cup;
	/// <summary>
	/// Whether the latest run earned the cup stored in cup; it stays false after loading until
	/// SetVals sets it.
	/// </summary>
	private bool wonCup;
	
	[HideInInspector]
	public bool played;
	[HideInInspector]
	public bool completed;
	[HideInInspector]
	public bool crashed;
	

	private UserLicenseCourse userCourse;

	public void Set (LicenseCourse m_course, string m_licenseNameNo, float m_score, bool active,bool m_played, CupType m_cup, bool m_wonCup, UserLicenseCourse m_userCourse)
	{
		crashed = false;
		wonCup = m_wonCup;
		cup = m_cup;
		course = m_course;
		played = m_played;
		score = m_score;
		// At load, completed simply copies played; after a run, SetVals sets the two separately.
		completed = played;
		licenseNameNo = m_licenseNameNo;
		userCourse = m_userCourse;

		// Only the course chosen as active stays enabled in the scene.
		gameObject.SetActive (active);

		if (playerSpawnpoint == null) {
			Debug.Log ("spawnpoint yok");
		}
	}

	public void Activate (bool active)
	{
		gameObject.SetActive (active);
	}

	public void SetVals (float m_score, bool m_wonCup, CupType m_cup, bool m_completed, bool m_crashed)
	{
		score = m_score;
		// Any finished run marks the course played, even when it was crashed or not completed.
		played = true;
		cup = m_cup;
		wonCup = m_wonCup;
		completed = m_completed;
		crashed = m_crashed;
	}

	public bool WonGoldCup
	{
		get 
		{
			return wonCup && cup == CupType.Gold;
		}
	}

	public bool WonSilverCup
	{
		get 
		{
			return wonCup && cup == CupType.Silver;
		}
	}

	public bool WonBronzeCup
	{
		get 
		{
			return wonCup && cup == CupType.Bronz;
		}
	}

	/// <summary>
	/// Needs both the course's completed flag and a saved cup list containing Gold; a null
	/// userCourse gives false.
	/// </summary>
	public bool hasGoldCup
	{
		get
		{
			return course.completed && userCourse != null && userCourse.cups.Contains(CupType.Gold);
		}
	}

	public bool hasSilverCup
	{
		get
		{
			return course.completed && userCourse != null && userCourse.cups.Contains(CupType.Silver);
		}
	}

	public bool hasBronzeCup
	{
		get
		{
			return course.completed && userCourse != null && userCourse.cups.Contains(CupType.Bronz);
		}
	}

	public string description
	{
		get
		{
			return course.description;
		}
	}

	public string scoreTxt
	{
		get {
			// Score holds a time and is formatted with Custom.Time2String.
			return Custom.Time2String(score);
		}
	}
}
