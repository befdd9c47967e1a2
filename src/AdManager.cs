/*
 * Keeps one instance that starts Unity Ads and preloads an AdMob interstitial and reward video,
 * reloading each after it closes. A caller shows the reward video with Unity Ads ShowOptions, and
 * the AdMob events are passed on to those options' resultCallback. CheckAd reports Unity Ads
 * readiness to ChangeAdvertise subscribers.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

/// <summary>
/// Singleton for Unity Ads and the AdMob interstitial and reward video.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager instance = null;

    const string unityAdsGameId = "1234567";
    const string admobInterstitialId = "admob-interstitial";
    const string admobRewardVideoId = "admob-reward-video";
    public string rewardVideoZoneId = "rewardedVideo";

    public event Action<bool> ChangeAdvertise;

    InterstitialAd interstitial;
    RewardBasedVideoAd rewardVideo;
    ShowOptions rewardVideoOptions;
    bool isRewarded;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // A later copy destroys its object and returns, so ads are set up only once.
            Destroy(this.gameObject);
            return;
        }
        Advertisement.Initialize(unityAdsGameId);

        interstitial = new InterstitialAd(admobInterstitialId);
        interstitial.OnAdClosed += (sender, args) => interstitial.LoadAd(new AdRequest());
        interstitial.LoadAd(new AdRequest());

        rewardVideo = new RewardBasedVideoAd();
        rewardVideo.OnAdRewarded += (sender, reward) => {
            isRewarded = true;
            // isRewarded then keeps the close that follows a reward from reporting again.
            rewardVideoOptions.resultCallback(ShowResult.Finished);
        };
        rewardVideo.OnAdClosed += (sender, args) => {
            if (!isRewarded) rewardVideoOptions.resultCallback(ShowResult.Skipped);
            rewardVideo.LoadAd(new AdRequest(), admobRewardVideoId);
        };
        rewardVideo.LoadAd(new AdRequest(), admobRewardVideoId);
    }

    public void CheckAd()
    {
        if (ChangeAdvertise != null) ChangeAdvertise(Advertisement.IsReady(rewardVideoZoneId));
    }

    public bool IsAdmobRewardVideoAdReady()
    {
        return rewardVideo.IsLoaded();
    }

    // The reward reports Finished to the options' callback; a close without reward reports Skipped.
    public void ShowAdmobRewardVideo(ShowOptions options)
    {
        rewardVideoOptions = options;
        // Cleared before showing so a previous video's reward does not count.
        isRewarded = false;
        rewardVideo.Show();
    }

    public void ShowAdmobInterStitial()
    {
        // When not loaded, nothing is shown and nothing reports back.
        if (interstitial.IsLoaded()) interstitial.Show();
    }
}
