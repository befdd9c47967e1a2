/*
 * Runs the revive menu. startReviveGauge resets the panel and starts the gauge animation.
 * btnStopReviveGauge freezes the gauge and turns its fill into a health bonus kept in addHp. After
 * a short delay, showBuyAdBtn shows the coin and ad offers. Either a coin payment or a finished
 * rewarded ad calls startRevive, which hides the menu and passes the bonus to GameManager. The ad
 * path returns through HandleShowResult, which adOptions carries to both ad providers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ReviveMenu : MonoBehaviour
{
    public Image powerGaugeImage;                       // power-gauge img
    public Animator powerGaugeAni;                      // power-gauge animator
    public GameObject checkBtn, buyBtn;
    public Text txtGold;
    public GameObject adBtn;
    public GameObject txtHp, txtAddValueHp;
    public GameObject imgBeforePotion, imgAfterPotion;
    public AudioClip perfectTouchSound;
    public AudioClip checkSound;
    public AudioClip incresePosionSound;
    public ParticleSystem solsolParticle1, solsolParticle2, solsolParticle3;

    /// <summary>
    /// Holds the bonus as written by btnStopReviveGauge; the display and startRevive both read it
    /// back through GameManager.instance.XOR32.
    /// </summary>
    int addHp;
    /// <summary>
    /// Coin price set by updateCoinReviveBtn; btnStartReviveWithCoin checks against this cached
    /// value.
    /// </summary>
    int needGold;
    /// <summary>
    /// Handle to a running BlinkEffect, kept so a new gauge round can stop it.
    /// </summary>
    Coroutine effectCoroutine;
    ShowOptions adOptions = new ShowOptions();

    void Awake() {
        effectCoroutine = null;
        // One callback serves both ad sources, since the same adOptions is passed to Unity Ads and
        // to AdManager.
        adOptions.resultCallback = HandleShowResult;
    }

    public void startReviveGauge() {
        transform.position = new Vector3(3.0f, 0f, 0f);
        powerGaugeImage.color = Color.green;
        // Stops a leftover blink so it cannot recolor the gauge after it has just been set green.
        if (effectCoroutine != null) {
            StopCoroutine(effectCoroutine);
            effectCoroutine = null;
        }

        EffectManager.instance.maxHit.Stop();
        powerGaugeAni.enabled = true;
        powerGaugeAni.SetTrigger("gaugeOn");
        checkBtn.SetActive(true);
        buyBtn.SetActive(false);
        adBtn.SetActive(false);
        txtHp.SetActive(true);
        txtAddValueHp.SetActive(false);
        imgBeforePotion.SetActive(true);
        imgAfterPotion.SetActive(false);
    }

    public void btnStopReviveGauge() {
        Debug.Log("stopgauge!!!");
        SoundManager.instance.PlayClick();
        powerGaugeAni.enabled = false;
        // Raises a near-empty stop to a floor of 0.011, so a fill of 0.005 becomes 0.011.
        powerGaugeImage.fillAmount = (powerGaugeImage.fillAmount < 0.011f)? 0.011f : powerGaugeImage.fillAmount;
        GameManager.instance.calcMaxHp();

        // A stop at 95% or more counts as perfect: the gauge snaps to full, the bonus is the whole
        // maxHp, and the gauge blinks.
        if (powerGaugeImage.fillAmount >= 0.95f) {
            powerGaugeImage.fillAmount = 1f;
            SoundManager.instance.PlaySingle(perfectTouchSound);
            addHp = GameManager.instance.maxHp;
            effectCoroutine = StartCoroutine(BlinkEffect());
        }
        else {
            SoundManager.instance.PlaySingle(checkSound);
            // Any other stop scales maxHp by the fill fraction, passing the values through XOR32
            // before and after the scaling.
            addHp = GameManager.instance.XOR32((int)(powerGaugeImage.fillAmount * GameManager.instance.XOR32(GameManager.instance.maxHp)));
        }

        SoundManager.instance.PlaySingle(incresePosionSound);
        solsolParticle1.Play();
        solsolParticle2.Play();
        solsolParticle3.Play();

        
        checkBtn.SetActive(false);
        txtHp.SetActive(false);
        imgBeforePotion.SetActive(false);
        imgAfterPotion.SetActive(true);

        // Delays the purchase buttons by 0.3 s after the stop.
        StartCoroutine(showBuyAdBtn());
    }

    IEnumerator showBuyAdBtn() {
        yield return new WaitForSeconds(0.3f);
        buyBtn.SetActive(true);
        adBtn.SetActive(true);

        Debug.Log("Advertisement.isInitialized : " + Advertisement.isInitialized);
        Debug.Log("Advertisement.IsReady(\"rewardedVideo\") : " + Advertisement.IsReady("rewardedVideo"));
        // The ad button stays visible but disabled if an ad revive was already used, or if neither
        // provider has a rewarded video ready.
        if (GameManager.instance.reviveAdViewed ||
            !(Advertisement.IsReady("rewardedVideo") ||
            AdManager.instance.IsAdmobRewardVideoAdReady())) {
            adBtn.GetComponent<Button>().interactable = false;
        }

        txtAddValueHp.SetActive(true);
        txtAddValueHp.GetComponent<Text>().text = string.Format("+{0:D}", GameManager.instance.XOR32(addHp));

        updateCoinReviveBtn();
    }

    public void updateCoinReviveBtn() {
        // The price doubles with each revive: a reviveCounter of 0, 1 and 2 gives 25, 50 and 100
        // coins.
        needGold = (int)Mathf.Pow(2, GameManager.instance.reviveCounter) * 25;
        txtGold.text = string.Format("{0:D}", needGold);
        // Red text marks a price the player cannot yet afford.
        if (needGold <= DataManager.instance.cData.coin) {
            txtGold.color = Color.white;
        }
        else {
            txtGold.color = Color.red;
        }
    }

    public void btnClose() {
        SoundManager.instance.PlayClick();

        UiManager.instance.showEndMenu();
    }

    void startRevive() {
        solsolParticle1.Stop();
        solsolParticle2.Stop();
        solsolParticle3.Stop();

        gameObject.SetActive(false);
        // The menu is hidden before GameManager applies the revive.
        GameManager.instance.reviveWithAddHp(GameManager.instance.XOR32(addHp));
    }

    public void btnStartReviveWithCoin() {
        SoundManager.instance.PlayClick();
        if (needGold <= DataManager.instance.cData.coin) {
            // Coins are deducted and saved before the revive begins.
            DataManager.instance.cData.coin -= needGold;
            DataManager.instance.saveCdata();

            UiManager.instance.updateCoinText();

            startRevive();
            // The counter rises only after the revive, so the next offer costs twice as much.
            GameManager.instance.reviveCounter++;
            resetPosition();
        }
        else {
            UiManager.instance.btnShowMoneyShop();
        }
    }

    public void btnStartReviveWithAd() {
        SoundManager.instance.PlayClick();

        // Unity Ads is tried first and the AdMob rewarded video second; if neither is ready, the
        // button is disabled.
        if (Advertisement.isInitialized && Advertisement.IsReady("rewardedVideo")) {
            Advertisement.Show("rewardedVideo", adOptions);
        }
        else if (AdManager.instance.IsAdmobRewardVideoAdReady()) {
            AdManager.instance.ShowAdmobRewardVideo(adOptions);
        }
        else {
            adBtn.GetComponent<Button>().interactable = false;
        }
    }

    void HandleShowResult(ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                Debug.Log("부활광고보기 성공");
                startRevive();
                GameManager.instance.reviveCounter++;
                GameManager.instance.reviveAdViewed = true;
                resetPosition();
                break;
            // A skipped or failed ad does nothing, so the menu stays open for another choice.
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                break;
        }
    }

    public void resetReviveAdBtn() {
        // Re-enables the ad button after showBuyAdBtn or an unavailable ad has disabled it.
        adBtn.GetComponent<Button>().interactable = true;
    }

    IEnumerator BlinkEffect() {
        EffectManager.instance.maxHit.Play();
        int cnt = 0;
        // Five white-and-green cycles of 0.1 s each make about 0.5 s of blinking, after which the
        // maxHit effect stops.
        while (true) {
            yield return new WaitForSeconds(0.05f);
            powerGaugeImage.color = Color.white;
            yield return new WaitForSeconds(0.05f);
            powerGaugeImage.color = Color.green;
            cnt++;

            if (cnt == 5) {
                EffectManager.instance.maxHit.Stop();
                break;
            }
        }
    }
    void resetPosition() {
        transform.position = new Vector3(3.0f, 0f, 0f);
    }
}
