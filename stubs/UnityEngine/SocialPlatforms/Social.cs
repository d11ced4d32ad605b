// Stand-in of the Unity engine (UnityEngine.SocialPlatforms and UnityEngine.Social, game-center module):
// the social API's interfaces and its entry point; the active platform is the Google Play Games
// stand-in, which sets Social.Active when activated.
using System;

namespace UnityEngine.SocialPlatforms
{
	public enum UserScope
	{
		Global = 0,
		FriendsOnly = 1
	}

	public enum TimeScope
	{
		Today = 0,
		Week = 1,
		AllTime = 2
	}

	public partial struct Range
	{
		public int from;
		public int count;

		public Range(int fromValue, int valueCount)
		{
			from = fromValue;
			count = valueCount;
		}
	}

	public partial interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		Texture2D image { get; }
	}

	public partial interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		void LoadFriends(Action<bool> callback);
		IUserProfile[] friends { get; }
		bool authenticated { get; }
	}

	public partial interface IAchievement
	{
		void ReportProgress(Action<bool> callback);
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
	}

	public partial interface IAchievementDescription
	{
		string id { get; set; }
		string title { get; }
		string achievedDescription { get; }
		string unachievedDescription { get; }
	}

	public partial interface IScore
	{
		void ReportScore(Action<bool> callback);
		string leaderboardID { get; set; }
		long value { get; set; }
		DateTime date { get; }
		string formattedValue { get; }
		string userID { get; }
		int rank { get; }
	}

	public partial interface ILeaderboard
	{
		void LoadScores(Action<bool> callback);
		string id { get; set; }
		UserScope userScope { get; set; }
		Range range { get; set; }
		TimeScope timeScope { get; set; }
		IScore localUserScore { get; }
		IScore[] scores { get; }
		string title { get; }
	}

	public partial interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadScores(string leaderboardID, Action<IScore[]> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
		void Authenticate(ILocalUser user, Action<bool> callback);
		void LoadFriends(ILocalUser user, Action<bool> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static partial class Social
	{
		// The platform in use; the Google Play Games stand-in sets it when activated.
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }

		public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { Active.LoadAchievementDescriptions(callback); }

		public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { Active.LoadScores(leaderboardID, callback); }

		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }

		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}
