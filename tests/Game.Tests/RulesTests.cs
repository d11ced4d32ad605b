// Rules of the project's small types: the extension forms and the achievement conditions.
using System.Linq;
using Xunit;

public class RulesTests
{
	[Fact]
	public void ExtensionForms_GiveCustomsOutput()
	{
		Assert.Equal("1,234,567", 1234567.ToCurrency());
		Assert.Equal(Custom.ToCurrency(0), 0.ToCurrency());
		Assert.Equal(Custom.ToCurrency((object)1234567L), 1234567L.ToCurrency());
		Assert.Equal(Custom.ToCurrency((object)0L), 0L.ToCurrency());
		Assert.Equal(Custom.ToCurrency((object)1234.5f), 1234.5f.ToCurrency());
		Assert.Equal(Custom.ToString(42, true, false), 42.ToString(true, false));
		Assert.Equal(Custom.ToString(1.5f, false, true), 1.5f.ToString(false, true));
		Assert.Equal("Do you enjoy it? 500", "Do you enjoy it? %rep_me0%".GetLocalizeStr("500"));
		Assert.Equal(Custom.GetLocalizeStr("%rep_me0% left", ""), "%rep_me0% left".GetLocalizeStr());
	}

	[Theory]
	[InlineData(true, new[] { true, true }, true)]
	[InlineData(true, new[] { true, false }, false)]
	[InlineData(false, new[] { false, true }, true)]
	[InlineData(false, new[] { false, false }, false)]
	public void Achievement_IsOk_AllCondNeedsAll_ElseAny(bool allCond, bool[] completed, bool ok)
	{
		Achievement a = new Achievement { allCond = allCond };
		a.conditions.AddRange(completed.Select(c => new AchieveCondition { completed = c }));
		Assert.Equal(ok, a.IsOk());
	}

	// The level start fills the level's runtime achievements (LevelManager.PrepareAchievements) that
	// CheckAchievement reads.
	[Fact]
	public void CheckAchievement_GrantsWhenTheFigureMeetsTheCondition_AtMostOnce()
	{
		TestGame.Boot();
		GameManager game = GameManager.Instance;
		game.CreateMode(game.modes.First(m => m.modeType.Type == typeof(Arena)));
		game.CreateNewRegularGame(game.tracks[0]);
		game.LoadGame();
		Player.Pass(1f);
		// "Sideways": Drift >= 500 at Runtime, in Arena.
		LevelManager.Instance.CheckAchievement(AchievementCheckTime.Runtime, AchievementParameter.Drift, 499, false);
		Assert.DoesNotContain("ach_sideways", game.userAchievements);
		LevelManager.Instance.CheckAchievement(AchievementCheckTime.Runtime, AchievementParameter.Drift, 500, false);
		Assert.Single(game.userAchievements, "ach_sideways");
		LevelManager.Instance.CheckAchievement(AchievementCheckTime.Runtime, AchievementParameter.Drift, 800, false);
		Assert.Single(game.userAchievements, "ach_sideways");
	}
}
