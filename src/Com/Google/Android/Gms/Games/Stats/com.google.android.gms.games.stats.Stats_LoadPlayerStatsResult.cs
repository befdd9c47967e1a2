namespace Com.Google.Android.Gms.Games.Stats {
  /// <summary>
  /// <para>Result that contains the return status of loadPlayerStats and the associated values.
  /// This result is returned by calling <see cref="!:Stats.loadPlayerStats"/>.</para>
  /// </summary>
  /// <remarks>
  /// <para>Result that contains the return status of loadPlayerStats and the associated values.
  /// This result is returned by calling <see cref="!:Stats.loadPlayerStats"/>.</para>
  /// </remarks>
  /// <java-name>
  /// com/google/android/gms/games/stats/Stats$LoadPlayerStatsResult
  /// </java-name>
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
  public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result {

    /// <java-name>
    /// getPlayerStats
    /// </java-name>
    global::Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
  }
}
