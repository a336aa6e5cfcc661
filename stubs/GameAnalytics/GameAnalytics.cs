// Stand-in for GameAnalytics: the analytics service, logging each event instead of sending it.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus status, string progression01)
        {
            Debug.Log("GameAnalytics progression " + status + " " + progression01);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02)
        {
            Debug.Log("GameAnalytics progression " + status + " " + progression01 + " " + progression02);
        }

        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("GameAnalytics design " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Debug.Log("GameAnalytics design " + eventName + " " + eventValue);
        }
    }
}
