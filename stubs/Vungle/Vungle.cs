// Stand-in for the Vungle ads plugin for Unity (the old API before placements). No ad service is rebuilt: no ad is ever
// available, until a test's own call Vungle.MakeAdAvailable() makes one ad available; playAd then shows nothing and at
// once raises onAdFinishedEvent with a completed view, and the ad is used up. Vungle.Reset() takes the ad back and drops
// every onAdFinishedEvent handler (for tests; the event is static).
using System;

public static class Vungle
{
	static bool adAvailable;

	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

	public static void init(string appId)
	{
	}

	public static bool isAdvertAvailable()
	{
		return adAvailable;
	}

	public static void playAd(bool incentivized = false, string user = "", int orientation = 6)
	{
		if (!adAvailable)
			return;
		adAvailable = false;
		AdFinishedEventArgs args = new AdFinishedEventArgs();
		args.IsCompletedView = true;
		if (onAdFinishedEvent != null)
			onAdFinishedEvent(args);
	}

	public static void MakeAdAvailable()
	{
		adAvailable = true;
	}

	public static void Reset()
	{
		adAvailable = false;
		onAdFinishedEvent = null;
	}
}

public class AdFinishedEventArgs : EventArgs
{
	public bool IsCompletedView { get; set; }
}
