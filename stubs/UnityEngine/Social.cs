// Stand-in for the Unity engine's Social API over the games service: it keeps what was reported and answers true.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms.Impl
{
    public class Score
    {
        public string leaderboardID;
        public long value;
    }

    public class Achievement
    {
        public string id;
        public double percentCompleted;
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// scores and achievements record each report; Unity's Social class has no such lists.
        /// </summary>
        public static List<Score> scores { get; } = new List<Score>();
        public static List<Achievement> achievements { get; } = new List<Achievement>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores.Add(new Score { leaderboardID = board, value = score });
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements.Add(new Achievement { id = achievementID, percentCompleted = progress });
            callback(true);
        }
    }
}
