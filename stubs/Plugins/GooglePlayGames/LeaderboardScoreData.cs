// Stand-in of Google Play Games (GooglePlayGames.BasicApi: LeaderboardScoreData, LeaderboardStart,
// LeaderboardCollection, LeaderboardTimeSpan, ResponseStatus): the answer of a score load.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardStart
	{
		PlayerCentered
	}

	public enum LeaderboardCollection
	{
		Social
	}

	public enum LeaderboardTimeSpan
	{
		AllTime
	}

	public enum ResponseStatus
	{
		Success,
		NotAuthorized
	}

	public partial class LeaderboardScoreData
	{
		internal LeaderboardScoreData(string id, ResponseStatus status)
		{
			Id = id;
			Status = status;
		}

		public string Id { get; private set; }
		public ResponseStatus Status { get; private set; }
		public bool Valid { get { return Status == ResponseStatus.Success; } }
		public IScore PlayerScore { get; internal set; }
	}
}
