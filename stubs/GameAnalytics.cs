// Stand-in for the GameAnalytics SDK's service: prints the event it would send.
using System;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, int score) =>
            Console.WriteLine("GameAnalytics progression " + progressionStatus + " " + progression01 + " " + score);
    }
}
