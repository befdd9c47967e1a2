using System;
using GooglePlayGames.Native.PInvoke;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    /// <summary>
    /// Describes the interface between the two platforms of this
    /// SDK - Android native code, and iOS. This has existed
    /// since the inception of the project and is a leftover
    /// from a point in time when the platforms existed independently 
    /// and in parallel.
    /// </summary>
    internal interface IClientImpl
    {
        /// <summary>
        /// Builds the platform configuration from the shared client configuration.
        /// </summary>
        PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);

        /// <summary>
        /// Asynchronous; the status code and player stats arrive through the callback.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr, 
            Action<CommonStatusCodes, PlayerStats> callback);

        /// <summary>
        /// The flag is passed on as reset.
        /// </summary>
        TokenClient CreateTokenClient(bool reset);
    }
}
