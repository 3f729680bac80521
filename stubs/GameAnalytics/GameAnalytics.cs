// Stand-in for the GameAnalytics SDK: no analytics service here; each event is printed.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType
    {
        Source = 1,
        Sink = 2
    }

    /// <summary>
    /// Only Start and Complete are defined. The GameAnalytics SDK also has Undefined as 0 and Fail.
    /// </summary>
    public enum GAProgressionStatus
    {
        Start = 1,
        Complete = 2
    }

    public static class GameAnalytics
    {
        public static void Initialize() => Debug.Log("[GameAnalytics] Initialize");

        public static void NewDesignEvent(string eventName) => Debug.Log("[GameAnalytics] Design: " + eventName);

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Debug.Log("[GameAnalytics] Design: " + eventName + " = " + eventValue);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01)
        {
            Debug.Log("[GameAnalytics] Progression: " + status + " " + progression01);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, int score)
        {
            Debug.Log("[GameAnalytics] Progression: " + status + " " + progression01 + " score " + score);
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType,
            string itemId)
        {
            Debug.Log("[GameAnalytics] Resource: " + flowType + " " + amount + " " + currency + " " + itemType + ":"
                + itemId);
        }

        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId,
            string cartType, string receipt, string signature)
        {
            Debug.Log("[GameAnalytics] Business: " + amount + " " + currency + " " + itemType + ":" + itemId
                + " cart " + cartType + " receipt " + receipt + " signature " + signature);
        }
    }
}
