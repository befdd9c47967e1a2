/*
 * Buys or restores store products and routes each result by id. A coin pack listed in
 * TorraRen.Product adds its coins, saves and refreshes the coin text, but only when paid. Any
 * other id goes to buyProductDelegate along with its paid flag.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace PurchaseManager
{
    /// <summary>
    /// Buys coin packs and weapons through the store.
    /// </summary>
    public class Purchaser : MonoBehaviour
    {
        static bool isStoreReady;
        public Action<string, bool> buyProductDelegate;

        void Awake()
        {
            // The flag is static, so once the store reports ready, every instance and every static
            // caller sees it.
            Store.Initialize(() => isStoreReady = true);
        }

        public static bool IsInitialized()
        {
            return isStoreReady;
        }

        public static string strProductPrice(string productId)
        {
            return IsInitialized() ? Store.Price(productId) : "";
        }

        public void BuyConsumable(string productId)
        {
            Store.Purchase(productId, paid => onPurchased(productId, paid));
        }

        public void BuyNonConsumable(string productId)
        {
            Store.Purchase(productId, paid => onPurchased(productId, paid));
        }

        public void RestorePurchases()
        {
            // Restored products are passed on as paid.
            Store.Restore(productId => onPurchased(productId, true));
        }

        void onPurchased(string productId, bool paid)
        {
            Debug.Log("구매 결과 " + productId + ":" + paid);
            int pack = Array.IndexOf(TorraRen.Product.ConsumerbleList, productId);
            if (pack < 0)
            {
                if (buyProductDelegate != null) buyProductDelegate(productId, paid);
            }
            else if (paid)
            {
                // A paid coin499 has index 1 and adds ConsumerbleCoin[1], which is 600 coins.
                DataManager.instance.cData.coin += TorraRen.Product.ConsumerbleCoin[pack];
                DataManager.instance.saveCdata();
                UiManager.instance.updateCoinText();
            }
        }
    }
}
