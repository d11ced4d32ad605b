// Stand-in of Google Play Games (GooglePlayGames.BasicApi.PlayGamesClientConfiguration and its Builder):
// only whether the e-mail is asked for.
namespace GooglePlayGames.BasicApi
{
	public partial struct PlayGamesClientConfiguration
	{
		public bool EmailRequested { get; private set; }

		public partial class Builder
		{
			bool email;

			public Builder RequestEmail()
			{
				email = true;
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration { EmailRequested = email };
			}
		}
	}
}
