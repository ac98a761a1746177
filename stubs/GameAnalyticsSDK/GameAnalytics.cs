// Stand-in for the GameAnalytics Unity SDK (GameAnalyticsSDK): nothing is sent; every event is kept, as one line of text,
// in GameAnalytics.events (the oldest first), in these forms:
//   "design <eventName>"                          "design <eventName> <value>"
//   "resource <Source|Sink> <currency> <amount> <itemType> <itemId>"
//   "business <currency> <amount> <itemType> <itemId> <cartType>"   (receipt and signature are not kept)
//   "progression <Start|Complete|Fail> <progression01> <progression02>"   "... <score>"
// Numbers are written with the invariant culture.
using System.Collections.Generic;
using System.Globalization;

namespace GameAnalyticsSDK
{
	public enum GAResourceFlowType
	{
		Source = 1,
		Sink = 2
	}

	public enum GAProgressionStatus
	{
		Start = 1,
		Complete = 2,
		Fail = 3
	}

	public static class GameAnalytics
	{
		public static readonly List<string> events = new List<string>();

		static string number(float value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		public static void NewDesignEvent(string eventName)
		{
			events.Add("design " + eventName);
		}

		public static void NewDesignEvent(string eventName, float eventValue)
		{
			events.Add("design " + eventName + " " + number(eventValue));
		}

		public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
		{
			events.Add("resource " + flowType + " " + currency + " " + number(amount) + " " + itemType + " " + itemId);
		}

		public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
		{
			events.Add("business " + currency + " " + amount + " " + itemType + " " + itemId + " " + cartType);
		}

		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02)
		{
			events.Add("progression " + progressionStatus + " " + progression01 + " " + progression02);
		}

		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
		{
			events.Add("progression " + progressionStatus + " " + progression01 + " " + progression02 + " " + score);
		}
	}
}
