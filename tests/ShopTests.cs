/*
 * Checks the weapon shop, the coin shop and the loot box by scrolling and clicking. Store.pays
 * decides whether a purchase completes. The asserts cover saved PlayerPrefs keys, the coin count
 * in DataManager and on screen, and how owned and unowned weapons look.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    [Fact]
    public void ScrollSelectsAWeaponAndShowsItsPriceAndButtons()
    {
        Start();
        Run("click btnShowWeaponShop", "wait 0.2");
        // The shop opens on the wooden sword, which is owned, so Change is shown and sharing is
        // off.
        Assert.Equal("Wooden sword", Get<Text>("weaponName").text);
        Assert.True(Active("btnChangeWeapon"));
        Assert.False(Get<Button>("weaponshop/btnShare").interactable);

        // Scrolling by -75 lands on Cleaver, which is not owned. Its price and Purchase show, and
        // its clone is scaled to 150 and dimmed to 0.2 grey.
        Run("call scroll changeVector2 -75", "wait 0.3");
        Assert.Equal("Cleaver", Get<Text>("weaponName").text);
        Assert.Equal("$1.99", Get<Text>("weaponPrice").text);
        Assert.True(Active("btnPurchase"));
        Assert.False(Active("btnChangeWeapon"));
        Assert.Equal(150f, Obj("Cleaver(Clone)").transform.localScale.x);
        Assert.Equal(new Color(0.2f, 0.2f, 0.2f), Get<SpriteRenderer>("Cleaver(Clone)").color);
    }

    [Fact]
    public void EquippingAnOwnedWeaponSavesItAndPutsItInHand()
    {
        Start();
        // Scrolling by -45 lands on the iron sword, which is owned in a fresh save.
        Run("click btnShowWeaponShop", "wait 0.2", "call scroll changeVector2 -45", "wait 0.3", "click btnChangeWeapon");
        Assert.Equal("Iron sword", PlayerPrefs.GetString("selectWeapon"));
        Assert.True(Active("startmenu"));
        // The weapon is put in the hand 0.1 seconds after the shop closes.
        Run("wait 0.1");
        Assert.Equal("Iron sword(Clone)", Obj("hand").transform.GetChild(0).name);
    }

    [Fact]
    public void BuyingAWeaponNeedsAPaidPurchase()
    {
        Start();
        // With Store.pays false the purchase fails: nothing is owned and no loot panel opens.
        Run("click btnShowWeaponShop", "wait 0.2", "call scroll changeVector2 -75", "wait 0.3", "click btnPurchase");
        Assert.False(DataManager.instance.IsPurchaseWeapon("Cleaver"));
        Assert.False(Active("lootWeapon"));

        Store.pays = true;
        Run("click btnPurchase");
        Assert.True(DataManager.instance.IsPurchaseWeapon("Cleaver"));
        // Owned weapons are saved as text under weapons; the result panel shows the new weapon and
        // its clone turns white.
        Assert.Contains("Cleaver", PlayerPrefs.GetString("weapons"));
        Assert.True(Active("after"));
        Assert.Equal("Cleaver", Get<Text>("weaponText").text);
        Assert.Equal("Cleaver", Get<Image>("weaponImage").sprite.name);
        Assert.True(Active("btnChangeWeapon"));
        Assert.Equal(Color.white, Get<SpriteRenderer>("Cleaver(Clone)").color);
    }

    [Fact]
    public void CoinPacksShowPricesAndGiveCoinsOnlyWhenPaid()
    {
        Start();
        Run("click btnShowMoneyShop");
        Assert.Equal(new[] { "$0.99", "$4.99", "$24.99", "$99.99" },
            new[] { "price099", "price499", "price2499", "price9999" }.Select(p => Get<Text>(p).text));
        // The 4.99 pack gives 600 coins, saved under coin and shown in coinText, but only once
        // Store.pays is true.
        Run("click btnBuyCoin499");
        Assert.Equal(0, Coins);
        Store.pays = true;
        Run("click btnBuyCoin499");
        Assert.Equal(600, Coins);
        Assert.Equal(600, PlayerPrefs.GetInt("coin"));
        Assert.Equal("600", Get<Text>("coinText").text);
    }

    [Fact]
    public void LootBoxIsOffUnder100Coins()
    {
        // 99 coins is one short of the 100 price: the buy button is off and the cost shows in red.
        Start(coins: 99);
        Run("click btnShowLootWeapon");
        Assert.False(Get<Button>("btnBuyWeapon").interactable);
        Assert.Equal(Color.red, Get<Text>("before/coin").color);
    }

    [Fact]
    public void LootBoxTakes100CoinsAndRevealsAnUnownedWeapon()
    {
        Start(coins: 150);
        Run("click btnShowLootWeapon", "click btnBuyWeapon");
        Assert.Equal(50, Coins);
        Assert.Equal("50", Get<Text>("coinText").text);
        // The won weapon becomes the selected one and is among WeaponNames after skipping the
        // first two and taking six.
        string won = DataManager.instance.selectedWeapon;
        Assert.Contains(won, Scene.WeaponNames.Skip(2).Take(6));
        Assert.True(DataManager.instance.IsPurchaseWeapon(won));
        Assert.True(Active("loot"));
        // uiStackLock holds during the loot animation and is released by lootAnimationFinish.
        Assert.True(UiManager.instance.uiStackLock);

        Run("call loot lootAnimationFinish");
        Assert.True(Active("after"));
        Assert.Equal(won, Get<Text>("weaponText").text);
        Assert.False(UiManager.instance.uiStackLock);

        // Rebuilding the scene reloads the saved coins, which are still 50.
        game.Start();
        Assert.Equal(50, Coins);
    }

    [Fact]
    public void LootBoxWithEveryWeaponOwnedTakesNoCoins()
    {
        // Every weapon is saved as owned, joined by '|', before Start, which leaves this key
        // alone.
        PlayerPrefs.SetString("weapons", string.Join("|", Scene.WeaponNames));
        Start(coins: 100);
        Run("click btnShowLootWeapon", "click btnBuyWeapon");
        // With nothing left to win, the buy logs the lol message and throws nothing. It keeps all
        // 100 coins, leaves the lock off and stays on the before view.
        Assert.Contains("lol", logs);
        Assert.DoesNotContain(logs, l => l.Contains("Exception"));
        Assert.Equal(100, Coins);
        Assert.False(UiManager.instance.uiStackLock);
        Assert.True(Active("before"));
    }
}
