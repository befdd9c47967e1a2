// Stand-in for the phone's app store billing: lists this app's products and answers every purchase unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        static readonly Dictionary<string, string> coinPacks = new Dictionary<string, string>
        {
            { "coin099", "$0.99" }, { "coin499", "$4.99" }, { "coin2499", "$24.99" }, { "coin9999", "$99.99" },
        };
        const string weaponPrice = "$1.99";
        static readonly List<string> owned = new List<string>();

        // Only a test's own call sets this; a purchase is paid only while it is true.
        public static bool pays;

        public static void Initialize(Action onReady) { onReady(); }

        public static string Price(string productId)
        {
            return coinPacks.TryGetValue(productId, out string price) ? price : weaponPrice;
        }

        public static void Purchase(string productId, Action<bool> onResult)
        {
            bool paid = pays;
            if (paid && !coinPacks.ContainsKey(productId) && !owned.Contains(productId)) owned.Add(productId);
            onResult(paid);
        }

        // Hands back each product that was paid for and is kept.
        public static void Restore(Action<string> onRestored)
        {
            foreach (string id in owned.ToArray()) onRestored(id);
        }
    }
}
