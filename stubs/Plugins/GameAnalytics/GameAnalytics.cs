// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): records each event as the analytics service would receive it.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public static class GameAnalyticsEvents
    {
        /// <summary>
        /// Events are only recorded as text; the real SDK queues them and sends them to the
        /// GameAnalytics servers.
        /// </summary>
        internal static void Record(string text) => StandIn.Record("analytics: " + text);
    }
}

namespace GameAnalyticsSDK.Events
{
    public static class GA_Design
    {
        public static void NewEvent(string eventName) => GameAnalyticsEvents.Record("design " + eventName);
        public static void NewEvent(string eventName, float eventValue) => GameAnalyticsEvents.Record("design " + eventName + " = " + eventValue);
    }

    public static class GA_Progression
    {
        public static void NewEvent(GAProgressionStatus status, string progression01) => GameAnalyticsEvents.Record("progression " + status + " " + progression01);
        public static void NewEvent(GAProgressionStatus status, string progression01, int score) => GameAnalyticsEvents.Record("progression " + status + " " + progression01 + " score " + score);
        public static void NewEvent(GAProgressionStatus status, string progression01, string progression02) => GameAnalyticsEvents.Record("progression " + status + " " + progression01 + ":" + progression02);
    }
}
