using System;
using GoogleMobileAds;

namespace GoogleMobileAds.Api
{
	// The event arguments when an Custom Native ad is received.
	public class CustomNativeEventArgs : EventArgs
	{
		/// <summary>
		/// Returns the received Native Custom ad.
		/// </summary>
		public CustomNativeTemplateAd nativeAd { get; set; }
	}
}
