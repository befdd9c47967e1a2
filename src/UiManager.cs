/*
 * Drives the game's screens as a singleton that persists across scene loads. It shows and hides
 * menu panels, fades between game over and the title, and maps Escape (the back key on Android)
 * onto whichever panel is on top. Panels that Escape can close are pushed onto uiStack when they
 * open. Update pops the top entry and routes it to the matching hide or navigation method, while
 * button handlers pop their own entry before hiding. uiStackLock blocks those pops while pause is
 * closing or an ad reward is shown, and hideAllUi and showEndMenu clear the stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiManager : MonoBehaviour
{
    public GameObject startmenu;
    public GameObject ingame;
    public GameObject weaponshop;
    public GameObject moneyshop;

    public GameObject setting;

    public GameObject result;
    public GameObject endmenu;
    public GameObject revive;

    public GameObject pause;
    public GameObject fadeScreen;

   
    public EndbandManager endbandManager;
    public GameObject lootWeapon;

    public Adreward adReward;

    public GameObject exitqa;

    public static UiManager instance = null;

    public GameObject furyOrb;
    public FuryInfor furyInfo;

    public GameObject funYesMenu;
    public GameObject funNoMenu;

    public GameObject tipBox;

    public HouseAd houseAd;

    /// <summary>
    /// Holds both GameObjects and components, and Update matches entries with Equals, so furyInfo
    /// and houseAd must be pushed as the components themselves, not their GameObjects.
    /// </summary>
    public Stack<UnityEngine.Object> uiStack;   // 현재켜진 UI 확인용 UI 스택
    public bool uiStackLock;        // UI 스택 POP 중복방지용 락.

    bool isResultGladProcess;       // 펀첵했을 때 글라드가 사라지는 프로세스 적용여부.

    private void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // With nothing stacked, Escape opens pause only during live play; on the title screen
            // or after GameOver it opens the quit prompt instead.
            if (uiStack.Count == 0) {
                if (GameManager.instance.systemStat.Equals(SystemStat.InGame) &&
                    !GameManager.instance.inGameStat.Equals(InGameStat.GameOver)) {
                    SoundManager.instance.PlayClick();
                    showPause();
                } else {
                    showExitQa();
                }
            } else {
                // While locked, the key press is dropped rather than queued, and the stack keeps
                // its top entry.
                if (uiStackLock) return;

                // The entry is popped before the branch runs; a branch that must keep its panel
                // open, like the language case below, pushes it back.
                UnityEngine.Object closeTargetTmp = uiStack.Pop();

                SoundManager.instance.PlayClick();

                if (closeTargetTmp.Equals(pause)) {
                    hidePause();
                } else if (closeTargetTmp.Equals(weaponshop)) {
                    // Escape from the weapon shop leads back to the title menu rather than just
                    // hiding the shop.
                    showTitleMenu();
                } else if (closeTargetTmp.Equals(revive)) {
                    // Escape on the revive offer declines it and moves on to the end menu.
                    showEndMenu();

                } else if (closeTargetTmp.Equals(endmenu)) {
                    // Escape on the end menu saves and fades back to the title.
                    reviveResetAndInitTitle();

                } else if (closeTargetTmp.Equals(lootWeapon)) {
                    // The loot panel's "before" child decides: while it is showing, Escape only
                    // hides the panel; otherwise the loot flow is closed and the game returns to
                    // the title.
                    var beforeView = lootWeapon.transform.Find("before").gameObject;
                    if (beforeView.activeSelf) {
                        hideLootWeapon();
                    } else {
                        lootWeapon.GetComponent<LootWeapon>().closeAndGoTitle();
                    }
                } else if (closeTargetTmp.Equals(setting)) {
                    Setting settingComp = setting.GetComponent<Setting>();
                    // The first Escape in settings closes only the language frame and re-pushes
                    // setting, so a second Escape closes settings itself.
                    if (settingComp.languageFrame.activeSelf) {
                        settingComp.closeLanguage();
                        uiStack.Push(setting);
                    } else {
                        settingComp.onClose();
                    }
                } else if (closeTargetTmp.Equals(moneyshop)) {
                    hideMoneyShop();
                } else if (closeTargetTmp.Equals(furyInfo)) {
                    hideFuryInfo();
                } else if (closeTargetTmp.Equals(exitqa)) {
                    hideExitQa();
                } else if (closeTargetTmp.Equals(funYesMenu)) {
                    hideFunYesMenu();
                } else if (closeTargetTmp.Equals(funNoMenu)) {
                    hideFunNoMenu();
                } else if (closeTargetTmp.Equals(houseAd)) {
                    hideHouseAd();
                }
            }
        }
    }

    /// <summary>
    /// Pushes the quit prompt so that a second Escape pops it and reaches hideExitQa.
    /// </summary>
    void showExitQa() {
        SoundManager.instance.PlayClick();
        uiStack.Push(exitqa);
        exitqa.SetActive(true);
        // The quit prompt cancels itself after 3 seconds if unanswered. Started by name so that
        // StopCoroutine can find it.
        StartCoroutine("cancelExitQaCoroutine");
    }
    /// <summary>
    /// Runs for both the Cancel button and the timeout, so the timeout also plays the click sound.
    /// </summary>
    public void btnCancelExitQa() {
        SoundManager.instance.PlayClick();
        StopCoroutine("cancelExitQaCoroutine");
        // Pops the exit prompt's entry, unless a return to the title has cleared the stack under it.
        if (uiStack.Count > 0 && uiStack.Peek().Equals(exitqa)) uiStack.Pop();
        hideExitQa();
    }
    void hideExitQa() {
        exitqa.SetActive(false);
        // Only the timer stops; a fade or pause-closing coroutine on this component goes on.
        StopCoroutine("cancelExitQaCoroutine");
    }

    public void btnYesExit() {
        SoundManager.instance.PlayClick();
        onExitApplication();
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so while Time.timeScale is 0 the prompt would not time
    /// out.
    /// </summary>
    IEnumerator cancelExitQaCoroutine() {
        yield return new WaitForSeconds(3.0f);
        btnCancelExitQa();
    }

    /// <summary>
    /// Application.Quit has no effect inside the Unity editor.
    /// </summary>
    void onExitApplication() {
        Debug.Log("프로그램 종료");
        Application.Quit();
    }


    /// <summary>
    /// Clears the stack and the lock before hiding, so no stale entry outlives the screen change.
    /// exitqa, houseAd, tipBox, adReward and fadeScreen are left as they are.
    /// </summary>
    public void hideAllUi()
    {
        uiStack.Clear();
        uiStackLock = false;

        startmenu.SetActive(false);
        ingame.SetActive(false);
        weaponshop.SetActive(false);
        moneyshop.SetActive(false);

        setting.SetActive(false);

        result.SetActive(false);
        endmenu.SetActive(false);
        revive.SetActive(false);

        pause.SetActive(false);

        endbandManager.hideAll();
        endbandManager.gameObject.SetActive(false);
        lootWeapon.SetActive(false);

        furyOrb.SetActive(false);
        furyInfo.gameObject.SetActive(false);

        funYesMenu.SetActive(false);
        funNoMenu.SetActive(false);
    }

    /// <summary>
    /// The first instance creates uiStack. A later duplicate destroys its GameObject and returns
    /// before DontDestroyOnLoad, so only the first one survives scene loads.
    /// </summary>
    void Awake()
    {
        if (UiManager.instance == null)
        {
            UiManager.instance = this;
            uiStack = new Stack<UnityEngine.Object>(10);
        }
        else if (UiManager.instance != this)
        {
            Debug.Log("부쉽!!");
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    public IEnumerator fadeInAndInitTitleCoroutine()
    {
        GameManager.instance.playTitleBgm();

        fadeScreen.SetActive(true);
         
        Image img = fadeScreen.GetComponent<Image>();
        img.color = new Color(0f, 0f, 0f, 1f);

        // Alpha drops by fixedDeltaTime once per rendered frame, so with a fixedDeltaTime of 0.02
        // the fade takes 50 frames at any frame rate.
        float cnt = 1f;
        do
        {
            cnt -= Time.fixedDeltaTime;
            
            img.color = new Color(0f, 0f, 0f, cnt);
            
            yield return null;

        } while (cnt > 0f);

        fadeScreen.SetActive(false);

        yield return null;
    }

    public void btnReviveResetAndInitTitle() {
        SoundManager.instance.PlayClick();
        reviveResetAndInitTitle();
    }
    /// <summary>
    /// Stops every coroutine on GameManager before the fade starts here on UiManager, whose own
    /// coroutines are not affected by that call.
    /// </summary>
    void reviveResetAndInitTitle() {
        DataManager.instance.saveCdata();
        GameManager.instance.reviveCounter = 0;
        GameManager.instance.reviveAdViewed = false;
        GameManager.instance.StopAllCoroutines();
        revive.GetComponent<ReviveMenu>().resetReviveAdBtn();
        endmenu.SetActive(false);
        ingame.SetActive(false);
        StartCoroutine(reviveFadeInAndInitTitleCoroutine());
    }
    /// <summary>
    /// Fades to black, rebuilds the title while the screen is covered, then fades back. cnt rises
    /// in fixedDeltaTime steps until it reaches at least 1, and the second loop counts that same
    /// value down to 0 or below.
    /// </summary>
    IEnumerator reviveFadeInAndInitTitleCoroutine() {
        DataManager.instance.saveCdata();
        fadeScreen.SetActive(true);

        Image img = fadeScreen.GetComponent<Image>();
        img.color = new Color(0f, 0f, 0f, 0f);

        pause.SetActive(false);

        float cnt = 0.0f;
        do {
            cnt += Time.fixedDeltaTime;

            img.color = new Color(0f, 0f, 0f, cnt);

            yield return null;
        } while (cnt < 1f);

        GameManager.instance.boardManager.reset();
        GameManager.instance.glad.initWeapon();

        GameManager.instance.startTitleAni();

        GameManager.instance.skillManager.bloodCounterManager.reset();
        instance.showTitleMenu();

        // The fade uses fixedDeltaTime, which timeScale does not change, so it runs even if
        // timeScale is 0; normal speed is restored only here, after the title is set up.
        Time.timeScale = 1f;

        EffectManager.instance.reset();

        GameManager.instance.playTitleBgm();

        do {
            cnt -= Time.fixedDeltaTime;

            img.color = new Color(0f, 0f, 0f, cnt);

            yield return null;
        } while (cnt > 0f);

        fadeScreen.SetActive(false);

        GameManager.instance.InitTitle();

        yield return null;

        // The interstitial shows after the first play and then every third: playCnt 1, 3, 6 and 9
        // qualify, while 2, 4 and 5 do not. Setting.isNoAd skips it entirely.
        if (!Setting.isNoAd && (GameManager.instance.playCnt == 1 || (GameManager.instance.playCnt % 3) == 0)) {
            Debug.Log("구글 애드몹 출력");
            AdManager.instance.ShowAdmobInterStitial();
        }
    }


    /// <summary>
    /// Goes through hideAllUi, so the back-key stack is empty on the title screen.
    /// </summary>
    public void showTitleMenu()
    {
        Debug.Log("showTitle");

        hideAllUi();
        startmenu.SetActive(true);
    }

    public void showInGame() {
        StartCoroutine(showInGameCoroutine());  
    }

    /// <summary>
    /// From the title, it sets aniLock, triggers TitleOut and waits 0.5 s before swapping panels.
    /// Otherwise it shows the in-game panels at once without clearing the stack.
    /// </summary>
    IEnumerator showInGameCoroutine() {

        if (startmenu.activeSelf) {
            GameManager.instance.aniLock = true;
            startmenu.transform.Find("Panel").GetComponent<Animator>().SetTrigger("TitleOut");
            yield return new WaitForSeconds(0.5f);
            hideAllUi();
            ingame.SetActive(true);
            furyOrb.SetActive(true);
            GameManager.instance.aniLock = false;
        } else {
            ingame.SetActive(true);
            furyOrb.SetActive(true);
        }
    }

    public void showHouseAd() {
        uiStack.Push(houseAd);
        houseAd.gameObject.SetActive(true);
    }
    /// <summary>
    /// Leaves uiStack untouched; the Escape path in Update has already popped the entry before
    /// calling this.
    /// </summary>
    public void hideHouseAd() {
        houseAd.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the stack through hideAllUi before pushing, so the shop is the only entry and Escape
    /// from it leads back to the title.
    /// </summary>
    public void btnShowWeaponShop() {
        SoundManager.instance.PlayClick();
        hideAllUi();
        uiStack.Push(weaponshop);
        showWeaponShop();
    }
    public void showWeaponShop()
    {
        weaponshop.SetActive(true);
    }

    public void btnShowSetting() {
        uiStack.Push(setting);
        showSetting();
    }

    void showSetting() {
        SoundManager.instance.PlayClick();
        setting.SetActive(true);
    }

    public void btnShowMoneyShopOnResult()
    {
        uiStack.Push(moneyshop);
        SoundManager.instance.PlayClick();
        showMoneyShop(true);
    }

    public void btnShowMoneyShop() {
        uiStack.Push(moneyshop);
        SoundManager.instance.PlayClick();
        showMoneyShop();
    }

    /// <summary>
    /// A true argument hides the result character and records that hideMoneyShop must bring it
    /// back.
    /// </summary>
    void showMoneyShop(bool _isResultGladProcess = false) {
        isResultGladProcess = _isResultGladProcess;
        if (isResultGladProcess) {
            resultGladShow(false);
        }

        endbandManager.gameObject.SetActive(false);
        moneyshop.SetActive(true);
    }

    public void btnHideMoneyShop()
    {
        uiStack.Pop();
        hideMoneyShop();
    }
    /// <summary>
    /// Restores the result character only if showMoneyShop hid it, then clears the flag so a later
    /// close does not show it again; the coin revive button is refreshed on every close.
    /// </summary>
    void hideMoneyShop() {
        SoundManager.instance.PlayClick();
        endbandManager.gameObject.SetActive(true);
        if (isResultGladProcess) {
            resultGladShow(true);
            isResultGladProcess = false;
        }
        moneyshop.SetActive(false);
        revive.GetComponent<ReviveMenu>().updateCoinReviveBtn();
    }

    public void btnShowFuryInfo() {
        SoundManager.instance.PlayClick();
        showFuryInfo();
    }

    void showFuryInfo() {
        uiStack.Push(furyInfo);
        furyInfo.gameObject.SetActive(true);
    }

    public void btnHideFuryInfo() {
        SoundManager.instance.PlayClick();
        uiStack.Pop();
        hideFuryInfo();
    }

    void hideFuryInfo() {
        furyInfo.gameObject.SetActive(false);
    }

    public void btnShowFunYesMenu() {
        SoundManager.instance.PlayClick();
        isResultGladProcess = true;
        showFunYesMenu();
    }
    void showFunYesMenu() {
        uiStack.Push(funYesMenu);
        funYesMenu.SetActive(true);
        resultGladShow(false);
    }

    public void btnHideFunYesMenu() {
        SoundManager.instance.PlayClick();
        uiStack.Pop();
        hideFunYesMenu();
    }
    void hideFunYesMenu() {
        funYesMenu.SetActive(false);
        resultGladShow(true);

        isResultGladProcess = false;
    }

    public void btnShowFunNoMenu() {
        SoundManager.instance.PlayClick();
        showFunNoMenu();
    }
    /// <summary>
    /// Unlike the yes menu, this pair leaves isResultGladProcess unchanged.
    /// </summary>
    void showFunNoMenu() {
        uiStack.Push(funNoMenu);
        funNoMenu.SetActive(true);
        resultGladShow(false);
    }

    public void btnHideFunNoMenu() {
        SoundManager.instance.PlayClick();
        uiStack.Pop();
        hideFunNoMenu();
    }
    void hideFunNoMenu() {
        funNoMenu.SetActive(false);
        resultGladShow(true);
    }

    //결과창
    //리뷰메뉴
    public void showRevive()
    {
        // Pushed so that Escape declines the revive and moves to the end menu.
        uiStack.Push(revive);

        revive.SetActive(true);
        revive.GetComponent<ReviveMenu>().startReviveGauge();
    }
    /// <summary>
    /// Clears the stack, dropping the revive entry, then pushes only endmenu, so Escape from the
    /// result screen returns to the title.
    /// </summary>
    public void showEndMenu()
    {
        uiStack.Clear();

        revive.SetActive(false);
        furyOrb.SetActive(false);

        result.SetActive(true);
        GameManager.instance.resultGladAni(true);

        result.GetComponent<TorraRen.Result>().showScore();

        uiStack.Push(endmenu);
        endmenu.SetActive(true);

        endbandManager.gameObject.SetActive(true);
        endbandManager.showBand();
    }

    public void btnPause() {
        SoundManager.instance.PlayClick();
        showPause();
    }

    /// <summary>
    /// Freezes game time with timeScale 0. The Image and first child are re-enabled because
    /// hidePause turns them off before it deactivates the panel.
    /// </summary>
    public void showPause()
    {
        uiStack.Push(pause);

        pause.SetActive(true);

        pause.GetComponent<Image>().enabled = true;
        pause.transform.GetChild(0).gameObject.SetActive(true);

        Time.timeScale = 0f;
    }

    /// <summary>
    /// Pops the pause entry itself; the Escape path reaches hidePause after Update has already
    /// popped it, so each path pops once.
    /// </summary>
    public void btnResume()
    {
        SoundManager.instance.PlayClick();
        uiStack.Pop();
        uiStackLock = true;
        hidePause();
    }

    /// <summary>
    /// Hides the visuals and restores timeScale at once, but keeps the panel active and the lock
    /// set until hidePauseCoroutine ends, so Escape presses in that window are ignored.
    /// </summary>
    void hidePause()
    {
        uiStackLock = true;
        StartCoroutine(hidePauseCoroutine());
        pause.GetComponent<Image>().enabled = false;
        pause.transform.GetChild(0).gameObject.SetActive(false);

        Time.timeScale = 1.0f;
    }
    IEnumerator hidePauseCoroutine() {
        // Random.Range with float bounds can return anywhere from 0.1 to 0.5 inclusive, so the
        // lock lasts at least 0.1 s.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.5f));
        uiStackLock = false;
        pause.SetActive(false);
    }

    public void btnShowLootWeapon() {
        SoundManager.instance.PlayClick();
        showLootWeapon();
    }

    void showLootWeapon() {
        uiStack.Push(lootWeapon);
        lootWeapon.SetActive(true);

        lootWeapon.GetComponent<LootWeapon>().showLootWeapon();
    }

    public void hideLootWeapon() {
        lootWeapon.GetComponent<LootWeapon>().reset();
        lootWeapon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Pushes lootWeapon as showLootWeapon does, but plays only the effect for the named weapon.
    /// </summary>
    public void showLootWeaponEffectOnly(string weaponName) {
        uiStack.Push(lootWeapon);
        lootWeapon.SetActive(true);

        lootWeapon.GetComponent<LootWeapon>().showLootWeaponEffect(weaponName);
    }

    /// <summary>
    /// Locks Escape pops until hideAdReward runs. The adReward panel itself is never pushed, and
    /// the amount goes into its first Text child.
    /// </summary>
    public void showAdReward(int coin) {
        instance.uiStackLock = true;

        adReward.gameObject.SetActive(true);
        adReward.gameObject.transform.GetComponentInChildren<Text>().text = coin.ToString();

        GameManager.instance.glad.aniReady();
        GameManager.instance.glad.gameObject.SetActive(false);
    }
    /// <summary>
    /// Unlocks the stack and brings the result character back; it does not deactivate the adReward
    /// panel.
    /// </summary>
    public void hideAdReward() {
        instance.uiStackLock = false;

        GameManager.instance.glad.gameObject.SetActive(true);
        GameManager.instance.glad.aniResultMove(true);
    }

    public void btnTipbox() {
        SoundManager.instance.PlayClick();
        showTipBox();
    }
    public void showTipBox() {
        tipBox.gameObject.SetActive(true);
    }
    public void btnCloseTipBox() {
        SoundManager.instance.PlayClick();
        tipBox.gameObject.SetActive(false);
    }

    public void updateCoinText() {
        GameManager.instance.coinText.text = DataManager.instance.cData.coin.ToString();
    }

    //터치체크

    bool checkScreenTouch() {
        if (Input.GetMouseButtonDown(0)) {
        }

        // Casts a ray from the main camera through the mouse position and returns true only when
        // the nearest 3D collider hit is tagged "button".
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Debug.Log(ray);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
            Debug.Log(hit.transform.tag);
            if (hit.transform.tag.Equals("button")) {
                Debug.Log("lol!!!");
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Every result-character show or hide in this class goes through here to
    /// GameManager.resultGladAni.
    /// </summary>
    void resultGladShow(bool isShow) { 
        GameManager.instance.resultGladAni(isShow);
    }
}
