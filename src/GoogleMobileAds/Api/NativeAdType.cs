/*
 * Lists native ad kinds; CustomTemplate is the only member, and so the default value.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
