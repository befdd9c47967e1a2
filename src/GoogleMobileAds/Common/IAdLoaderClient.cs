/*
 * Declares the ad loader client: LoadAd takes an AdRequest, and each outcome comes back through
 * either the load-failure event or the custom-native-template-loaded event.
 */
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // The client API for an AdLoader.
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
