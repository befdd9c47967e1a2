/*
 * Runs the weapon-loot panel through three stages: before (buy prompt), loot (animation) and after
 * (reveal). btnBuyWeapon takes 100 coins, grants and selects a random unowned weapon, saves, and
 * starts the loot animation. LootWeapon_lootAnimationController forwards to lootAnimationFinish,
 * which shows the weapon's sprite and name and clears uiStackLock. showLootWeaponEffect skips
 * straight to the reveal for a given name. reset puts the children back in their starting state
 * and hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LootWeapon : MonoBehaviour
{
    public GameObject before;
    public Text before_coinText;
    public Button before_buyButton;

    public GameObject loot;
    public Animator loot_ani;

    public GameObject after;
    public Animator after_ani;

    /// <summary>
    /// Set by btnBuyWeapon or showLootWeaponEffect, and matched against WeaponList GameObject names
    /// in lootAnimationFinish.
    /// </summary>
    private string selectWeaponName;
    public Image weaponImage;
    public Text weaponText;
    public AudioClip lootWeaponSound;
    public AudioClip lootWeaponFinishSound;

    public void showLootWeapon()
    {
        GameManager.instance.glad.aniReady();
        GameManager.instance.glad.gameObject.SetActive(false);

        before.SetActive(true);

        // The same 100-coin price is checked in Verification and taken in btnBuyWeapon; exactly
        // 100 enables the button.
        if (DataManager.instance.cData.coin < 100)
        {

            before_buyButton.interactable = false;
            before_coinText.color = Color.red;
        }
        else
        {
            before_buyButton.interactable = true;
            before_coinText.color = Color.white;
        }
    }

    public void btnClose()
    {
        reset();
        SoundManager.instance.PlayClick();
        UiManager.instance.uiStack.Pop();
        UiManager.instance.hideLootWeapon();
    }

    public void btnCloseAndGoTitle()
    {
        // closeAndGoTitle does not touch the UI stack, so this button wrapper pops it first.
        UiManager.instance.uiStack.Pop();
        closeAndGoTitle();
    }

    public void closeAndGoTitle()
    {
        reset();
        // In game the UiManager revive/reset path takes over; elsewhere only a click sound plays.
        if (GameManager.instance.systemStat == SystemStat.InGame)
        {
            UiManager.instance.btnReviveResetAndInitTitle();
        }
        else
        {
            SoundManager.instance.PlayClick();
        }
    }

    public void btnBuyWeapon()
    {
        if(!Verification())
        {
            return;
        }
        // With every eligible weapon owned there is nothing to loot, and no coins are taken.
        if (randomWeaponOpen() == null) return;
        // Cleared only in lootAnimationFinish once the chosen weapon is found, so it stays set
        // through the loot animation.
        UiManager.instance.uiStackLock = true;
        SoundManager.instance.PlayClick();
        Debug.Log("구매버튼 클릭");

        DataManager.instance.cData.coin -= 100;
        UiManager.instance.updateCoinText();

        // A fresh draw, so it need not match the one checked above, but it is non-null because the
        // candidate list was non-empty.
        selectWeaponName = randomWeaponOpen();
        DataManager.instance.buyWeapon(selectWeaponName);
        DataManager.instance.selectWeapon(selectWeaponName);
        // Grant, select and persist happen together after the coins are taken, so one save holds
        // both changes.
        DataManager.instance.saveAllData();

        before.SetActive(false);
        loot.SetActive(true);
        loot_ani.SetTrigger("lootAni");

        SoundManager.instance.PlaySingle(lootWeaponSound);
    }

    /// <summary>
    /// Goes straight to the reveal for the given name, with no charge, grant or save.
    /// </summary>
    public void showLootWeaponEffect(string weaponName)
    {
        selectWeaponName = weaponName;
        before.SetActive(false);
        lootAnimationFinish();
    }

    public void lootAnimationFinish()
    {
        loot.SetActive(false);
        after.SetActive(true);
        SoundManager.instance.PlaySingle(lootWeaponFinishSound);
        // If no entry matches the name, nothing is shown and uiStackLock stays set.
        foreach (GameObject item in GameManager.instance.glad.WeaponList)
        {
            if (selectWeaponName.Equals(item.name))
            {
                SpriteRenderer sr = item.GetComponent<SpriteRenderer>();
                // The sprite sits on the weapon itself or, failing that, on its first child.
                if(sr == null)
                {
                    sr = item.transform.GetChild(0).GetComponent<SpriteRenderer>();
                }

                weaponImage.sprite = sr.sprite;
                weaponText.text = Localize.instance.strWeaponName(selectWeaponName);

                after_ani.SetTrigger("completeAni");
                UiManager.instance.uiStackLock = false;
                break;//foreach문 나가기
            }//if end
        }//foreach end
    }

    public void reset()
    {
        before.SetActive(true);
        // Loot panel fully transparent, after-stage buttons hidden and white front2 opaque, so the
        // next showing starts from the same state.
        loot.transform.Find("Panel").GetComponent<Image>().color = new Color(1f,1f,1f,0f);
        loot.SetActive(false);
        after.transform.Find("ShareScreen").gameObject.SetActive(false);
        after.transform.Find("Twitter").gameObject.SetActive(false);
        after.transform.Find("Start").gameObject.SetActive(false);
        after.transform.Find("white front2").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        after.SetActive(false);
        this.gameObject.SetActive(false);

        if (GameManager.instance.systemStat == SystemStat.InGame)
        {
            GameManager.instance.glad.gameObject.SetActive(true);
            GameManager.instance.glad.aniResultMove(true);
        }
    }

    string randomWeaponOpen()
    {
        List<string> falseItem = new List<string>();

        // Only indices 2 to Length-2 are candidates; with 10 weapons that is 2 through 8, so the
        // first two and the last are never looted.
        for (int i = 2; i < GameManager.instance.glad.WeaponList.Length-1; i++)
        {
            if (!DataManager.instance.IsPurchaseWeapon(GameManager.instance.glad.WeaponList[i].name))
            {
                falseItem.Add(GameManager.instance.glad.WeaponList[i].name);
            }//if end
        }//for end
        // When every eligible weapon is owned the list is empty, and there is no weapon to give.
        if(falseItem.Count == 0)
        {
            Debug.LogError("lol");
            return null;
        }
        // Random.Range with ints excludes the upper bound, so each unowned candidate has an equal
        // chance.
        return falseItem[Random.Range(0, falseItem.Count)];
    }

    private bool Verification()
    {
        if (DataManager.instance.cData.coin < 100)
        {
            return false;
        }
      
        return true;
    }
}//class end
