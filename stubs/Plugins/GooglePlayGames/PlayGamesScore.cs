// Stand-in of Google Play Games' score, achievement and achievement description records
// (GooglePlayGames.PlayGamesScore, PlayGamesAchievement; the description stands in for the social API's
// own): what the PlayGamesPlatform stand-in's loads answer.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public partial class PlayGamesScore : IScore
	{
		internal PlayGamesScore(string leaderboardId, string playerId, long value, int rank)
		{
			leaderboardID = leaderboardId;
			userID = playerId;
			this.value = value;
			this.rank = rank;
			date = DateTime.UtcNow;
		}

		public string leaderboardID { get; set; }
		public long value { get; set; }
		public DateTime date { get; private set; }
		public string formattedValue { get { return value.ToString(); } }
		public string userID { get; private set; }
		public int rank { get; private set; }

		public void ReportScore(Action<bool> callback)
		{
			PlayGamesPlatform.Instance.ReportScore(value, leaderboardID, callback);
		}
	}

	public partial class PlayGamesAchievement : IAchievement
	{
		internal PlayGamesAchievement(string id, double percentCompleted)
		{
			this.id = id;
			this.percentCompleted = percentCompleted;
		}

		public string id { get; set; }
		public double percentCompleted { get; set; }
		public bool completed { get { return percentCompleted >= 100.0; } }

		public void ReportProgress(Action<bool> callback)
		{
			PlayGamesPlatform.Instance.ReportProgress(id, percentCompleted, callback);
		}
	}

	public partial class PlayGamesAchievementDescription : IAchievementDescription
	{
		internal PlayGamesAchievementDescription(string id)
		{
			this.id = id;
		}

		// The service has no texts of its own here: the title is the id, the descriptions empty.
		public string id { get; set; }
		public string title { get { return id; } }
		public string achievedDescription { get { return string.Empty; } }
		public string unachievedDescription { get { return string.Empty; } }
	}
}
