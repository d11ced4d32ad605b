// Stand-in of Google Play Games (GooglePlayGames.PlayGamesPlatform): a sign-in stand-in that signs in one
// local player (id and name from GPG_PLAYER_ID / GPG_PLAYER_NAME, defaults "player1" / "Player") at once,
// and keeps the scores and achievements reported in memory, where the loads answer from (the achievement
// descriptions also name those the game defines). Callbacks run at once. The leaderboard and achievement
// screens print a line instead of showing.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public partial class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform sInstance;

		// The achievement ids the game's entry on the service defines (what the Play Console holds); the start
		// sets the game's own. Kept by InitializeInstance.
		public static string[] DefinedAchievements = new string[0];

		readonly PlayGamesClientConfiguration configuration;
		readonly PlayGamesLocalUser user;
		bool signedIn;
		// The player's best score per leaderboard: the highest (Play Games' default order).
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		// Progress (0..100) per achievement id, in the order first reported.
		readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		PlayGamesPlatform(PlayGamesClientConfiguration configuration)
		{
			this.configuration = configuration;
			user = new PlayGamesLocalUser(this);
		}

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (sInstance == null)
					sInstance = new PlayGamesPlatform(new PlayGamesClientConfiguration());
				return sInstance;
			}
		}

		// A new platform with this configuration: signed out, no scores or achievements.
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			sInstance = new PlayGamesPlatform(configuration);
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		internal string PlayerId { get { return Env("GPG_PLAYER_ID", "player1"); } }
		internal string PlayerName { get { return Env("GPG_PLAYER_NAME", "Player"); } }
		internal bool EmailRequested { get { return configuration.EmailRequested; } }

		static string Env(string name, string fallback)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? fallback : value;
		}

		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			if (callback != null)
				callback(true);
		}

		public void Authenticate(ILocalUser unused, Action<bool> callback)
		{
			Authenticate(callback);
		}

		public bool IsAuthenticated()
		{
			return signedIn;
		}

		public void SignOut()
		{
			signedIn = false;
		}

		public string GetUserId()
		{
			return signedIn ? PlayerId : string.Empty;
		}

		public string GetUserDisplayName()
		{
			return signedIn ? PlayerName : string.Empty;
		}

		public void LoadFriends(ILocalUser unused, Action<bool> callback)
		{
			if (callback != null)
				callback(signedIn);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn)
			{
				long best;
				if (!scores.TryGetValue(board, out best) || score > best)
					scores[board] = score;
			}
			if (callback != null)
				callback(signedIn);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (signedIn)
			{
				double before;
				if (!achievements.TryGetValue(achievementID, out before) || progress > before)
					achievements[achievementID] = progress;
			}
			if (callback != null)
				callback(signedIn);
		}

		// Only the player's own score can be answered (one player): PlayerScore is it, or null when none.
		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
			LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			var data = new LeaderboardScoreData(leaderboardId, signedIn ? ResponseStatus.Success : ResponseStatus.NotAuthorized);
			long best;
			if (signedIn && scores.TryGetValue(leaderboardId, out best))
				data.PlayerScore = new PlayGamesScore(leaderboardId, PlayerId, best, 1);
			callback(data);
		}

		public void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			long best;
			if (signedIn && scores.TryGetValue(leaderboardID, out best))
				callback(new IScore[] { new PlayGamesScore(leaderboardID, PlayerId, best, 1) });
			else
				callback(new IScore[0]);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			var list = new List<IAchievement>();
			if (signedIn)
				foreach (KeyValuePair<string, double> a in achievements)
					list.Add(new PlayGamesAchievement(a.Key, a.Value));
			callback(list.ToArray());
		}

		// The service knows the achievements the game's entry defines and any other reported so far.
		public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
		{
			var list = new List<IAchievementDescription>();
			if (signedIn)
				foreach (string id in DefinedAchievements.Union(achievements.Keys))
					list.Add(new PlayGamesAchievementDescription(id));
			callback(list.ToArray());
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			Console.WriteLine("ShowLeaderboardUI " + leaderboardId);
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine("ShowLeaderboardUI");
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("ShowAchievementsUI");
		}
	}
}
