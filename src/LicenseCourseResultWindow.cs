/*
 * Shows the outcome of a license course. Open fills the title, score, outcome panel, prize money
 * and three cup rows from the course object and LevelManager stats. It plays the success or
 * failure sound, then opens the window through MenuTree if present or by activating it. When the
 * window becomes active, OnEnable counts the money up or shows zero. Hide and Close both stop the
 * sounds and hide the cup.
 */
using UnityEngine;

public class LicenseCourseResultWindow : MonoBehaviour {

	// Header
	[SerializeField] UILabel title;

	// Score
	[SerializeField] UILabel scoreSuccess;
	[SerializeField] UILabel scoreFailed;

	[SerializeField] GameObject success;
	[SerializeField] GameObject failed;
    [SerializeField] GameObject crashed;

    [SerializeField] GameObject scoreObj;

	// Money
	[SerializeField] CountToValue money;

	// Cups
	[Header ("Kupalar ____________________________________________________")]
	[SerializeField] LicenseResultCup goldCup;
	[SerializeField] LicenseResultCup silverCup;
	[SerializeField] LicenseResultCup bronzeCup;

	MenuTree m_menuTree;
	MenuTree menuTree { get {
		if (m_menuTree == null) { m_menuTree = GetComponent<MenuTree> (); }
			return m_menuTree;
		} }

	int moneyCount;


	public void Hide () {
		AudioController.Instance.CourseFailed (false);
		AudioController.Instance.CourseSucceed (false);
		LevelManager.Instance.HideCup ();
		gameObject.SetActive (false);
	}

	public void Open (ref LicenseCourseObj obj) {
		
		if (!obj.completed) {
			AudioController.Instance.CourseFailed (true);
		}
		if (obj.completed) {
			AudioController.Instance.CourseSucceed (true);
		}

		title.text = obj.licenseNameNo;

		bool success = obj.completed;
		bool crashed = obj.crashed;
        // Failed means neither completed nor crashed. A crash without completion shows the crashed
        // panel instead.
        bool failed = !success && !crashed;
        
		// The score is hidden only for a crash that did not complete the course.
		scoreObj.SetActive (!crashed || success);

		if (scoreObj.activeSelf)
			scoreSuccess.text = scoreFailed.text = obj.scoreTxt;

		this.success.SetActive (success);
        this.crashed.SetActive (crashed);
        this.failed.SetActive (failed);

		// Money is counted only for a success. Otherwise the counter is set to 0 right away.
		if (success) moneyCount = LevelManager.Instance.stat.money;
		else { moneyCount = 0; money.SetValue (0, Custom.ToCurrency); }

		// A won cup shows the player's score and is flagged for its highlight animation. An unwon
		// cup shows the course's threshold for that cup.
		goldCup.Set (obj.WonGoldCup ? LevelManager.Instance.stat.score : obj.course.goldCupScore, obj.WonGoldCup);
		silverCup.Set (obj.WonSilverCup ? LevelManager.Instance.stat.score : obj.course.silverCupScore, obj.WonSilverCup);
		bronzeCup.Set (obj.WonBronzeCup ? LevelManager.Instance.stat.score : obj.course.bronzeCupScore, obj.WonBronzeCup);

		if (menuTree == null)
			gameObject.SetActive (true);
		else menuTree.Open (false);
	}

	/// <summary>
	/// Does nothing when already inactive. Unlike Hide, it closes through MenuTree when one exists.
	/// </summary>
	public void Close () {
		if (!gameObject.activeSelf) { return; }

		AudioController.Instance.CourseFailed (false);
		AudioController.Instance.CourseSucceed (false);

		if (menuTree == null)
			gameObject.SetActive (false);
		else menuTree.Close (true);

		LevelManager.Instance.HideCup ();
	}

	void OnEnable () {
		// This runs after Open has set the outcome panels, so the success panel decides whether
		// moneyCount is counted up over 0.5 s.
		if (success.activeInHierarchy) money.StartCounting (moneyCount, 0.5f, Custom.ToCurrency);
		else money.SetValue (0, Custom.ToCurrency);
	}
}
