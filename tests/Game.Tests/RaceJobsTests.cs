using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class RaceJobsTests
{
	readonly ITestOutputHelper o;
	public RaceJobsTests(ITestOutputHelper o) { this.o = o; }

	string R(params string[] c) { string s = TestGame.Run(c); o.WriteLine("> " + string.Join(" ; ", c) + "\n" + s); return s; }
	void St() { var lm = LevelManager.Instance; o.WriteLine("state " + lm.levelState + " money " + GameManager.Instance.finance.money + " stat " + Newtonsoft.Json.JsonConvert.SerializeObject(lm.stat)); }

	[Fact]
	public void ExploreLicense()
	{
		TestGame.Boot();
		R("click BackButton", "click PlayButton", "click LicenseMode", "click LicenseC");
		foreach (var t in Player.Find("LevelUI").GetComponentsInChildren<MenuTree>(true)) { o.WriteLine("tree " + t.name); typeof(MenuTree).GetField("shouldAnimate", BindingFlags.NonPublic|BindingFlags.Instance).SetValue(t, false); }
		var lmgr = (LicenseManager)typeof(LevelManager).GetField("licenseManager", BindingFlags.NonPublic|BindingFlags.Instance|BindingFlags.Public|BindingFlags.FlattenHierarchy)?.GetValue(LevelManager.Instance);
		o.WriteLine("lmgr " + lmgr);
		lmgr.ShowCourseDetail();
		R("show LevelUI");
		St();
		R("click GoButton", "show LevelUI");
		St();
		R("wait 4", "show LevelUI");
		St();
		R("trigger enter FinishLine PlayerCar", "show LevelUI");
		St();
		R("click NextButton", "show LevelUI");
		St();
		R("click GoButton", "wait 4", "trigger enter BrakeZone PlayerCar", "trigger enter FinishLine PlayerCar", "show LevelUI");
		St();
		R("click NextButton", "show LevelUI");
		St();
	}
}
