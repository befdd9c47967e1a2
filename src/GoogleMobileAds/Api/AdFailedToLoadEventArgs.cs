using System;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Carries the reason an ad failed to load; Message stays null unless set.
	/// </summary>
	public class AdFailedToLoadEventArgs : EventArgs
	{
		/// <summary>
		/// Returns an explanation of the error that occurred.
		/// </summary>
		public string Message { get; set; }
	}
}
