// Stand-in for the Unity engine (UnityEngine): the Social API; every call goes to Social.Active, which has no service
// (not signed in, every report refused) until a platform such as GooglePlayGames' PlayGamesPlatform is activated.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;

		public static ISocialPlatform Active
		{
			get
			{
				if (active == null)
					active = new NoSocialPlatform();
				return active;
			}
			set { active = value; }
		}

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}

		// The platform before any other is activated: no service behind it.
		class NoSocialPlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser
			{
				get { return this; }
			}

			public bool authenticated
			{
				get { return false; }
			}

			public void Authenticate(Action<bool> callback)
			{
				if (callback != null)
					callback(false);
			}

			public void ReportProgress(string achievementID, double progress, Action<bool> callback)
			{
				if (callback != null)
					callback(false);
			}

			public void ReportScore(long score, string board, Action<bool> callback)
			{
				if (callback != null)
					callback(false);
			}

			public void ShowAchievementsUI()
			{
			}

			public void ShowLeaderboardUI()
			{
			}
		}
	}
}
