using UnityEngine;
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats {
	/// <summary>
	/// The Stats interface provides methods to access information about a players behavior in a game, as well as predictions about what the player will do in the future.
	/// </summary>
	/// <remarks>
	/// <para>This will be based upon activity using the Google Play Games SDK v3.2.0 (1662064) or later. If statistical data is available, users must then either report achievement data or have the user log into the Google Games Services application.</para>
	/// <para>Access to game statistics for Developers requires an API via the ANDROID CLIENT ID</para>
	/// <para>If a player does not have an active history, a null value will be returned.</para>
	/// <para>Documentation on interpreting these stats can found at https://developers.google.com/games/services/android/stats</para>
	/// </remarks>
	public interface Stats {
		//Gets this app's PlayerStats object.
		Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats (Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
		
	}
}
