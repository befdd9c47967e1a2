/*
 * Sends a fury level to the games service as a leaderboard score, and marks each fury achievement
 * whose threshold the level has reached as complete.
 */
using UnityEngine;

/// <summary>
/// Reports to the games service.
/// </summary>
public class GameCenter : MonoBehaviour
{
    static readonly int[] furyLevels = { 2, 10, 20, 30, 40 };
    static readonly string[] furyAchievements = {
        TorraRen.GPGS.achievement_fury_level_2,
        TorraRen.GPGS.achievement_fury_level_10,
        TorraRen.GPGS.achievement_fury_level_20,
        TorraRen.GPGS.achievement_fury_level_30,
        TorraRen.GPGS.achievement_fury_level_40,
    };

    public void saveFuryLevel(int level)
    {
        Social.ReportScore(level, TorraRen.GPGS.leaderboard_fury_level, success => Debug.Log("fury level " + level + " 등록:" + success));
        // The thresholds ascend, so the loop stops at the first one not reached: level 25
        // completes the 2, 10 and 20 achievements.
        for (int i = 0; i < furyLevels.Length && level >= furyLevels[i]; i++)
        {
            Social.ReportProgress(furyAchievements[i], 100.0, success => { });
        }
    }
}
