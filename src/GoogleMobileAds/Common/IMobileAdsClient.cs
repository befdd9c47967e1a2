namespace GoogleMobileAds.Common
{
    // The client interface for initializing the Google Mobile Ads SDK.
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Receives the application ID. The volume, mute and pause setters take effect app-wide.
        /// </summary>
        void Initialize(string appId);

        // Sets the app's volume.
        void SetApplicationVolume(float volume);

        // Sets whether the app is muted or unmuted
        void SetApplicationMuted(bool muted);

        // Sets whether the app will pause on background
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
