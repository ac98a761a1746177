// Stand-in for the Google Play Games plugin (GooglePlayGames.BasicApi): the client configuration and its builder.
namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

		public bool EnableSavedGames { get; private set; }

		public class Builder
		{
			bool enableSavedGames;

			public Builder EnableSavedGames()
			{
				enableSavedGames = true;
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration();
				configuration.EnableSavedGames = enableSavedGames;
				return configuration;
			}
		}
	}
}
