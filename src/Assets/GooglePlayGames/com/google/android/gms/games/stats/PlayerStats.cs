using UnityEngine;
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats {
	/// <summary>
	/// PlayerStats communicates predictions about a player's future behavior.
	/// </summary>
	/// <remarks>
	/// <para>PlayerStats communicates the Google predictive analysis of what players are likely to do in the future, in most cases this information followed by data about the players most recent game play</para>
	/// <para>It is important to incorporate a fall back value, these statistics are only updated for active players. For example it is common for getChurnProbability to not contain data.</para>
	/// <para>Documentation on interpreting these stats can found at https://developers.google.com/games/services/android/stats</para>
	/// <para>https://developers.google.com/games/services/common/concepts/pgs-policies Google Play Games Services can be used to store cross-platform player data. This data may either be associated with the players account as identified with a device such as a Nexus or it may be associated with the players identity as registered by the game (third party accounts), In both cases the player is able to erase secondary player data by removing the application or all player data by deleting their account. Most data stored via the Google Play Games Services can only be accessed by the originating game. User specific analytics data can be accessed by different games, this data is seeded from third parties and aggregated from various games and sources within Google Play. This data is not provided in a convenient format to external developers and is intended to be used in the presentation of relevant titles by the Google Play store and partners. Data cannot be attributed to specific players. Many of these terms only apply to the Google Play Games services application.</para>
	/// </remarks>
	public interface PlayerStats {
		//Returns the number of seconds the player is expected to play during their next session.
		float getAverageSessionLength ();
		
		//Returns the probability that the player will not play this app within the next 28 days.
		float getChurnProbability ();
		
		//Returns the number of days since the player played.
		int getDaysSinceLastPlayed ();
		
		//Returns the number of times the player has made an in-game purchase
		int getNumberOfPurchases ();
		
		//Returns the number of times the player has played the game.
		int getNumberOfSessions ();
		
		//Returns the percentile rank this session length indicates for the player.
		float getSessionPercentile ();
		
		//Returns the percentile rank that we predict the user will spend in the next 28 days, compared to all players.
		float getSpendPercentile ();
		
		//Returns the probability that the player will make an in-app purchase on or after 28 days since the last day the player played this app.
		float getSpendProbability ();
		
		//Returns a value indicating a prediction of the spender type of the player.
		float getHighSpenderProbability ();
		
		//Returns the prediction of the amount of money the player will spend on or after 28 days since the last day the player played this app.
		float getTotalSpendNext28Days ();
		
	}
}
