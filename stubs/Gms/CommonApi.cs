// Stand-in for the Google Play Services Java binding of the Google Play Games plugin (Com.Google.Android.Gms.Common.Api):
// declarations only, so that the interfaces under src/ compile; nothing calls them.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}

	public class PendingResult<R>
	{
	}

	public class GoogleApiClient
	{
	}
}
