// Stand-in for the Google Play Games plugin (GooglePlayGames, legacy API of v0.9/0.10): the platform installed as
// Social.Active. Sign-in succeeds locally; achievements and leaderboard scores of a signed-in user are recorded here
// (public, for tests to read); the achievement and leaderboard UIs show nothing and are only counted.
// InitializeInstance makes a fresh platform (signed out, nothing recorded); saved games are files (SavedGameClient).
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;

		PlayGamesLocalUser user = new PlayGamesLocalUser();
		SavedGameClient savedGameClient;

		// Achievement id -> progress in percent (100 = unlocked), as reported.
		public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		// Achievement id -> steps added with IncrementAchievement.
		public readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
		// Leaderboard id -> best score reported.
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		public int achievementsUIShown;
		public int leaderboardUIShown;

		PlayGamesPlatform(PlayGamesClientConfiguration configuration)
		{
			savedGameClient = new SavedGameClient(this, configuration.EnableSavedGames);
		}

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
					instance = new PlayGamesPlatform(PlayGamesClientConfiguration.DefaultConfiguration);
				return instance;
			}
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform(configuration);
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		public ISavedGameClient SavedGame
		{
			get { return savedGameClient; }
		}

		public void SignOut()
		{
			user.authenticated = false;
		}

		/// <summary>
		/// Here the callback runs at once, before the call returns, as do those of
		/// IncrementAchievement and ReportScore. The plugin calls them later, once the service has
		/// answered.
		/// </summary>
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool success = user.authenticated;
			if (success) {
				double old;
				achievements.TryGetValue(achievementID, out old);
				achievements[achievementID] = Math.Max(old, progress);
			}
			if (callback != null)
				callback(success);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			bool success = user.authenticated;
			if (success) {
				int old;
				achievementSteps.TryGetValue(achievementID, out old);
				achievementSteps[achievementID] = old + steps;
			}
			if (callback != null)
				callback(success);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool success = user.authenticated;
			if (success) {
				long old;
				if (!scores.TryGetValue(board, out old) || score > old)
					scores[board] = score;
			}
			if (callback != null)
				callback(success);
		}

		public void ShowAchievementsUI()
		{
			if (user.authenticated)
				achievementsUIShown++;
		}

		public void ShowLeaderboardUI()
		{
			if (user.authenticated)
				leaderboardUIShown++;
		}
	}
}
