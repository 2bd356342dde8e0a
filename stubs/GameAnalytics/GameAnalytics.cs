// Stand-in for the GameAnalytics SDK: each event is recorded for the run and printed.
using System;
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public static class GameAnalytics
    {
        /// <summary>
        /// Events stay in this list and are printed; the real SDK sends them to its servers.
        /// </summary>
        public static List<string> events = new List<string>();

        public static void Initialize() => Record("initialize");
        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02) =>
            Record($"progression {progressionStatus}, {progression01}, {progression02}");
        public static void NewDesignEvent(string eventName, float eventValue) => Record($"design {eventName} {eventValue}");

        static void Record(string e)
        {
            events.Add(e);
            Console.WriteLine("[GameAnalytics] " + e);
        }
    }
}
