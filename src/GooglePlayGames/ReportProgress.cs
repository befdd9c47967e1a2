using System;
namespace GooglePlayGames
{
    /// <summary>
    /// Reports incremental or absolute progress towards achievement.
    /// </summary>
    /// <remarks>
    /// If the achievement is <see cref="GooglePlayGames.AchievementType.Standard"/>, then <paramref name="progress"/>
    /// should be a number between 0.0 and 1.0.  If the achievement is <see cref="GooglePlayGames.AchievementType.Standard"/>,
    /// then you may pass any non-negative value for <paramref name="progress"/>.
    /// </remarks>
    /// <param name="id">Achievement ID</param>
    /// <param name="progress">Progress towards achievement.</param>
    /// <param name="callback">Callback invoked when report is completed. The parameter will
    /// be true if succeeded, false otherwise.</param>
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
