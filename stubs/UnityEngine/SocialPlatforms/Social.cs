// Stand-in of the Unity engine (UnityEngine.SocialPlatforms and UnityEngine.Social, game-center module):
// the social API's interfaces, with the members the game reads through them, and its entry point; the
// active platform is the Google Play Games stand-in, which sets Social.Active when activated.
using System;

namespace UnityEngine.SocialPlatforms
{
	public partial interface IUserProfile
	{
	}

	public partial interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
	}

	public partial interface IAchievement
	{
		string id { get; set; }
		bool completed { get; }
	}

	public partial interface IAchievementDescription
	{
		string id { get; set; }
		string title { get; }
		string unachievedDescription { get; }
	}

	public partial interface IScore
	{
		long value { get; set; }
		string formattedValue { get; }
		int rank { get; }
	}

	public partial interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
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
	}
}
