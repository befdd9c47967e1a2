/*
 * Lists four coin products and starts their purchase. Each time it is enabled, it fills moneyItem1
 * to moneyItem4 with prices from Localize for entries 0 to 3 of TorraRen.Product.ConsumerbleList.
 * Each buy button plays a click and asks purchaser to buy the entry at the matching index, so the
 * price shown and the product bought line up.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyShop : MonoBehaviour
{

    public PurchaseManager.Purchaser purchaser;

    public Text moneyItem1;
    public Text moneyItem2;
    public Text moneyItem3;
    public Text moneyItem4;

    private void OnEnable()
    {
        moneyItem1.text = Localize.instance.strProductPrice(TorraRen.Product.ConsumerbleList[0]);
        moneyItem2.text = Localize.instance.strProductPrice(TorraRen.Product.ConsumerbleList[1]);
        moneyItem3.text = Localize.instance.strProductPrice(TorraRen.Product.ConsumerbleList[2]);
        moneyItem4.text = Localize.instance.strProductPrice(TorraRen.Product.ConsumerbleList[3]);
    }

    public void btnBuyCoin099()
    {
        SoundManager.instance.PlayClick();
        purchaser.BuyConsumable(TorraRen.Product.ConsumerbleList[0]);
    }
    public void btnBuyCoin499()
    {
        SoundManager.instance.PlayClick();
        purchaser.BuyConsumable(TorraRen.Product.ConsumerbleList[1]);
    }
    public void btnBuyCoin2499()
    {
        SoundManager.instance.PlayClick();
        purchaser.BuyConsumable(TorraRen.Product.ConsumerbleList[2]);
    }
    public void btnBuyCoin9999()
    {
        SoundManager.instance.PlayClick();
        purchaser.BuyConsumable(TorraRen.Product.ConsumerbleList[3]);
    }
}
