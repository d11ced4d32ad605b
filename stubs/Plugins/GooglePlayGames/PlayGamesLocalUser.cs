// Stand-in of Google Play Games (GooglePlayGames.PlayGamesLocalUser): the signed-in player of the
// PlayGamesPlatform stand-in; empty id, name and e-mail while signed out, no photo, no friends.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public partial class PlayGamesLocalUser : ILocalUser
	{
		readonly PlayGamesPlatform platform;

		internal PlayGamesLocalUser(PlayGamesPlatform platform)
		{
			this.platform = platform;
		}

		public bool authenticated { get { return platform.IsAuthenticated(); } }

		public string id { get { return authenticated ? platform.PlayerId : string.Empty; } }

		public string userName { get { return authenticated ? platform.PlayerName : string.Empty; } }

		// Given only when the configuration asked for it (RequestEmail).
		public string Email
		{
			get { return authenticated && platform.EmailRequested ? platform.PlayerId + "@example.com" : string.Empty; }
		}

		public Texture2D image { get { return null; } }

		public IUserProfile[] friends { get { return new IUserProfile[0]; } }

		public void Authenticate(Action<bool> callback)
		{
			platform.Authenticate(callback);
		}

		public void LoadFriends(Action<bool> callback)
		{
			platform.LoadFriends(this, callback);
		}
	}
}
