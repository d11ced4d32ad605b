// The licence job, run from the start as a player would: the licence map, a course's detail, go, the
// race and brake courses, the result with its cup money, next, licence finished and the bonus car; then
// the rules it rests on: a failed course, a cup won again, the recorded demo and a course with an AI.
using UnityEngine;
using Xunit;

public class LicenseJobsTests
{
	static int Money => GameManager.Instance.finance.money;

	static bool On(string name) => !TestGame.Show(name).StartsWith("?");

	static string OpenLicense(string name) => TestGame.Run("click BackButton", "click PlayButton", "click LicenseMode", "click " + name, "show LevelUI");

	static void Pass(int course) => GameManager.Instance.LicenseCoursePassed(VehicleClass.C, course, 10f, CupType.Gold, true);

	[Fact]
	public void LicenceC_BothCoursesPassed_PaysCupMoney_CompletesAndSavesTheLicence_AddsAndShowsTheBonusCar()
	{
		string dir = TestGame.Boot();
		int money = Money;
		Assert.Contains("locked", TestGame.Run("click BackButton", "click PlayButton", "click LicenseMode", "click LicenseB", "show LicenseB"));
		Assert.Contains("courseName: Slalom", TestGame.Run("click LicenseC", "show CourseDetail"));

		string result = TestGame.Run("click GoButton", "wait 5", "trigger enter FinishLine PlayerCar", "wait 2", "show CourseResult");
		Assert.Contains("label: 1,500", result);
		Assert.Contains("NextButton", result);
		Assert.True(On("Cup"));
		Assert.Equal(money + 1500, Money);
		string detail = TestGame.Run("click NextButton", "show CourseDetail");
		Assert.Contains("courseName: Stop Zone", detail);
		Assert.Matches(@"courseNo: 2\s+selectedMark\s+GoButton", detail);

		TestGame.Run("click GoButton", "wait 5", "trigger enter BrakeZone PlayerCar", "trigger enter FinishLine PlayerCar", "wait 2");
		Assert.Contains("label: 1,500", TestGame.Show("CourseResult"));
		Assert.Contains("You have passed License C!", TestGame.Run("click NextButton", "show LicenseFinished"));
		Assert.Contains("vehicleName: Kestrel Coupe", TestGame.Run("click BonusCarButton", "show LicenseBonus"));
		Assert.Contains("courseName: Stop Zone", TestGame.Run("click CloseButton", "show CourseDetail"));
		Assert.False(On("LicenseBonus"));
		string map = TestGame.Run("click ExitButton", "wait 2", "click BackButton", "click PlayButton", "click LicenseMode", "show LicensesWindow");
		Assert.Contains("courseCount: 2/2", map);
		Assert.DoesNotContain("locked", map);

		TestGame.Boot(dir);
		Assert.True(GameManager.Instance.licenses[0].completed);
		Assert.True(GameManager.Instance.HasVehicle("Coupe"));
		Assert.Equal(money + 3000, Money);
	}

	// Overshooting the brake zone fails the course: nothing paid or saved, and it is tried again.
	[Fact]
	public void BrakeCourse_LeftAtSpeed_Fails_PaysNothing_AndIsTriedAgain()
	{
		TestGame.Boot();
		Pass(0);
		int money = Money;
		OpenLicense("LicenseC");
		TestGame.Run("click GoButton", "wait 5");
		LevelManager.Instance.player.self.GetComponent<Rigidbody>().velocity = new Vector3(10f, 0f, 0f);
		string result = TestGame.Run("trigger enter BrakeZone PlayerCar", "trigger enter FinishLine PlayerCar", "wait 1", "trigger exit FinishLine PlayerCar", "show CourseResult");
		Assert.Contains("label: 0", result);
		Assert.DoesNotContain("NextButton", result);
		Assert.Equal(money, Money);
		Assert.False(GameManager.Instance.licenses[0].completed);
		Assert.Single(GameManager.Instance.FindUserLicense(VehicleClass.C).courses);
		Assert.Contains("courseName: Stop Zone", TestGame.Run("click RetryButton", "wait 2", "show CourseDetail"));
	}

	// The finish reached the moment the course starts, before any time is run: no lap, so not passed.
	[Fact]
	public void Course_FinishedBeforeAnyTimeIsRun_IsNotPassed()
	{
		TestGame.Boot();
		OpenLicense("LicenseC");
		TestGame.Run("click GoButton");
		TestGame.UntilStarted();
		Assert.DoesNotContain("NextButton", TestGame.Run("trigger enter FinishLine PlayerCar", "wait 2", "show CourseResult"));
		Assert.Null(GameManager.Instance.FindUserLicense(VehicleClass.C));
	}

	// A passed licence starts again at its first course; a cup already won pays nothing again.
	[Fact]
	public void PassedLicence_CupWonAgain_PaysNothing()
	{
		TestGame.Boot();
		Pass(0);
		Pass(1);
		int money = Money;
		Assert.Contains("courseName: Slalom", OpenLicense("LicenseC"));
		Assert.Contains("label: 0", TestGame.Run("click GoButton", "wait 5", "trigger enter FinishLine PlayerCar", "wait 2", "show CourseResult"));
		Assert.Equal(money, Money);
	}

	// Each licence's first course plays its recorded demo from the data: the car follows the recording, then the
	// detail is back, nothing completed.
	[Theory]
	[InlineData(0, "Slalom")]
	[InlineData(1, "Hairpins")]
	public void Demo_PlaysTheCoursesRecording_ThenShowsTheDetailAgain(int license, string course)
	{
		TestGame.Boot();
		// Licence B opens once C is passed.
		if (license == 1)
		{
			Pass(0);
			Pass(1);
		}
		License shown = GameManager.Instance.licenses[license];
		ReplayData demo = shown.courses[0].replayData;
		OpenLicense("License" + shown.licenseName);
		Assert.Contains("ReplayUI: DEMO", TestGame.Run("click DemoButton", "show LevelUI"));
		TestGame.UntilPlayback();
		Transform car = LevelManager.Instance.player.self.transform;
		for (int k = 1; k < demo.times.Count; k++)
		{
			Player.Pass(demo.times[k] - demo.times[k - 1]);
			Assert.True(Vector3.Distance(demo.snapshots[k].position, car.position) < 1e-3f, $"car at {car.position}, recorded {demo.snapshots[k].position}");
		}
		Assert.Contains("courseName: " + course, TestGame.Run("wait 1", "show CourseDetail"));
		Assert.Equal(demo.snapshots[demo.times.Count - 1].position, car.position);
		Assert.False(shown.courses[0].completed);
	}

	// A licence course's AIs spawn at the points under the course's start.
	[Fact]
	public void LicenceB_FirstCourse_SpawnsItsAIAtTheCourseStart_ItsDemoPlaysAfterARun()
	{
		TestGame.Boot();
		Pass(0);
		Pass(1);
		OpenLicense("LicenseB");
		TestGame.Run("click GoButton");
		Assert.Equal(Player.Find("Course1/Start/AISpawn2").transform.position, Player.Find("AICar").transform.position);
		Assert.Contains("totalRank: 2", TestGame.Show("HUD"));

		// Its demo, watched after the run (the AI spawned, so it takes the AI's recording too), plays to its end
		// with the AI following its recording; the course is passed, so the next one's detail follows.
		TestGame.Run("wait 5", "trigger enter FinishLine PlayerCar", "wait 2", "click NextButton", "click Courses/CourseButton", "click DemoButton");
		TestGame.UntilPlayback();
		Player.Pass(4f);
		ReplayData ai = GameManager.Instance.currentLicenseCourse.ais[0].replayData;
		Assert.True(Vector3.Distance(ai.snapshots[ai.times.Count - 1].position, LevelManager.Instance.ais[0].m_transform.position) < 1f, $"AI at {LevelManager.Instance.ais[0].m_transform.position}");
		TestGame.Run("wait 6");
		Assert.Contains("courseName: Hard Stop", TestGame.Show("CourseDetail"));
	}
}
