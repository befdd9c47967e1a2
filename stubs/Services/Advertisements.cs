// Stand-in for the Unity Ads service: ready once initialized, and a shown video plays to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        // Whether the ad network has a video to give; a test may take it away.
        public static bool hasAds = true;

        public static void Initialize(string gameId) { isInitialized = true; }

        public static bool IsReady(string placementId) { return isInitialized && hasAds; }

        public static void Show(string placementId, ShowOptions options)
        {
            bool ready = IsReady(placementId);
            if (ready) Debug.Log("Unity Ads: " + placementId + " played");
            options.resultCallback?.Invoke(ready ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
