// Stand-in for the Google Play Games plugin (GooglePlayGames): the local user; Authenticate signs in at once and succeeds.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; internal set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			if (callback != null)
				callback(true);
		}
	}
}
