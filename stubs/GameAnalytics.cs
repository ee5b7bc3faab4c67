// Stand-in for the GameAnalytics SDK: it sends nothing; it writes one line with each progression event.
using System;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Start = 1,
        Complete = 2,
    }

    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01) =>
            Console.WriteLine("GameAnalytics " + progressionStatus + " " + progression01);
    }
}
