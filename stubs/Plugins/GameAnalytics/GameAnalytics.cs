// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): every event is written to the log instead of being sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }
	public enum GAErrorSeverity { Undefined, Debug, Info, Warning, Error, Critical }

	public static class GameAnalytics
	{
		public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
		{ Log("business " + currency + " " + amount + " " + itemType + ":" + itemId + " cart=" + cartType); }
		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01) { Log("progression " + progressionStatus + " " + progression01); }
		public static void NewDesignEvent(string eventName, float eventValue) { Log("design " + eventName + " = " + eventValue); }
		public static void NewErrorEvent(GAErrorSeverity severity, string message) { Log("error " + severity + " " + message); }
		public static void SetFacebookId(string facebookId) { Log("facebook id " + facebookId); }
		static void Log(string s) { Debug.Log("[GameAnalytics] " + s); }
	}
}
