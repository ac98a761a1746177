using UnityEngine;
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats {
	/// <summary>
	/// The result object that is returned from loading stats.
	/// </summary>
	public interface Stats_LoadPlayerStatsResult : Result {
		//Gets the PlayerStats object.
		PlayerStats getPlayerStats ();
		
	}
}
