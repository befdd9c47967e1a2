namespace TorraRen {
	/// <summary>
	/// Store ids of the coin packs; ConsumerbleCoin[n] is what ConsumerbleList[n] gives.
	/// </summary>
	public static class Product {
		public static readonly string[] ConsumerbleList = { "coin099", "coin499", "coin2499", "coin9999" };
		public static readonly int[] ConsumerbleCoin = { 100, 600, 3500, 15000 };
	}
}
