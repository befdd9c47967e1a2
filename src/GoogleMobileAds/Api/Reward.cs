using System;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Reward payload: Type names it, Amount is a double so fractions pass through.
	/// </summary>
	public class Reward : EventArgs
	{
		/// <summary>
		/// Returns the type of the reward.
		/// </summary>
		public string Type { get; set; }
		/// <summary>
		/// Returns the amount of the reward.
		/// </summary>
		public double Amount { get; set; }
	}
}
