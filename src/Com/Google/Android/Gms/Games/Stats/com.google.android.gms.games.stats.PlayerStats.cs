namespace Com.Google.Android.Gms.Games.Stats {
  /// <summary>
  /// A set of stats that are normally estimated for a player. In many cases,
  /// these predictions are not times fresh because they are can only be reliably
  /// calculated at the server. The freshness is controlled by the service caller
  /// through the forceReload boolean in the API call.
  /// </summary>
  /// <remarks>
  /// <para>A set of stats that are normally estimated for a player. In many cases,
  /// these predictions are not times fresh because they are can only be reliably
  /// calculated at the server. The freshness is controlled by the service caller
  /// through the forceReload boolean in the API call.</para>
  /// </remarks>
  /// <java-name>
  /// com/google/android/gms/games/stats/PlayerStats
  /// </java-name>
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
  public interface PlayerStats {

    /// <summary>
    /// Gets the average session length.
    /// </summary>
    /// <java-name>
    /// getAverageSessionLength
    /// </java-name>
    float getAverageSessionLength();

    /// <summary>
    /// Gets the churn probability for the player.
    /// </summary>
    /// <java-name>
    /// getChurnProbability
    /// </java-name>
    float getChurnProbability();

    /// <summary>
    /// Gets the number of days since the player last played.
    /// </summary>
    /// <java-name>
    /// getDaysSinceLastPlayed
    /// </java-name>
    int getDaysSinceLastPlayed();

    /// <summary>
    /// Gets the number of in-game purchases the player has made.
    /// </summary>
    /// <java-name>
    /// getNumberOfPurchases
    /// </java-name>
    int getNumberOfPurchases();

    /// <summary>
    /// Gets the number of times the player has played.
    /// </summary>
    /// <java-name>
    /// getNumberOfSessions
    /// </java-name>
    int getNumberOfSessions();

    /// <summary>
    /// Gets the session percentile for this player, relative to other players.
    /// </summary>
    /// <java-name>
    /// getSessionPercentile
    /// </java-name>
    float getSessionPercentile();

    /// <summary>
    /// Gets the spend percentile for this player, relative to other players.
    /// </summary>
    /// <java-name>
    /// getSpendPercentile
    /// </java-name>
    float getSpendPercentile();

    /// <summary>
    /// Gets the percent of time that this player is expected to make a purchase.
    /// </summary>
    /// <java-name>
    /// getSpendProbability
    /// </java-name>
    float getSpendProbability();

    /// <summary>
    /// Gets the percent of time that the player will spend more than the
    /// average amount.
    /// </summary>
    /// <java-name>
    /// getHighSpenderProbability
    /// </java-name>
    float getHighSpenderProbability();

    /// <summary>
    /// Gets the total amount the player is expected to spend in-game in the next
    /// 28 days.
    /// </summary>
    /// <java-name>
    /// getTotalSpendNext28Days
    /// </java-name>
    float getTotalSpendNext28Days();
  }
}
