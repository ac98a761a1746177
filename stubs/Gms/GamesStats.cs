// Stand-in for the Google Play Services Java binding of the Google Play Games plugin (Com.Google.Android.Gms.Games.Stats):
// declaration only, so that the Stats interface under src/ compiles; nothing calls it.
namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject
	{
	}
}
