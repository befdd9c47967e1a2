namespace Com.Google.Android.Gms.Games.Stats {
  /// <summary>
  /// <para>APIs for Player Stats and Metagame Stats.</para>
  /// </summary>
  /// <remarks>
  /// <para>APIs for Player Stats and Metagame Stats.</para>
  /// </remarks>
  /// <java-name>
  /// com/google/android/gms/games/stats/Stats
  /// </java-name>
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
  public interface Stats {

    /// <summary>
    /// <para>Returns a PendingResult that can be used to access PlayerStats values.
    ///  Stats are analytic values that are calculated offline and are normally
    ///  refreshed only once a day.
    ///  If forceReload is true then the cached value isn&apos;t used. If it&apos;s false then
    ///  PlayerStats could be served from a cache for up to one day.</para>
    /// </summary>
    /// <returns>
    /// <para> A PendingResult that when complete returns PlayerStats. </para>
    /// </returns>
    /// <java-name>
    /// loadPlayerStats
    /// </java-name>
    global::Com.Google.Android.Gms.Common.Api.PendingResult<global::Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
  }
}
