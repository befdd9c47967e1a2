using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // The client API for a Custom Native Ad Template. The Google Mobile Ads SDK
    // creates a unique instance that implements this interface for each ad that's
    // loaded.
    public interface ICustomNativeTemplateClient
    {
        // Gets the ID of the ad's template.
        string GetTemplateId();

        // Gets the raw bytes of the image asset corresponding to key.
        byte[] GetImageByteArray(string key);

        // Gets a list of the asset names that are available in this ad.
        List<string> GetAvailableAssetNames();

        // Gets the text value corresponding to the given key, or null if it is not
        // present in the ad.
        string GetText(string key);

        // Simulates a user click on the corresponding asset.
        void PerformClick(string assetName);

        // To be called when the corresponding native ad's view is shown to the user.
        // Used for tracking impressions.
        void RecordImpression();
    }
}
