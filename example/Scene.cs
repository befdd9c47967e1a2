/*
 * Builds every object of the game's scene between Host.BeginScene and Host.EndScene, adding
 * components and filling the fields they read. Small helpers make objects, texts, buttons,
 * toggles, orb gauges, weapon prefabs and clips. Buttons are wired to handlers of components
 * already made, so each handler's owner must exist before its button. Parents are made before
 * their children, and objects hidden at start are made inactive as they are created. Names matter,
 * since Runner finds objects by name paths.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene from code, as the editor's scene file would: its objects, their components and the
/// fields those read. Art and sounds are blank placeholders with names.
/// </summary>
public static class Scene
{
    /// <summary>
    /// This order fixes the order of the weapon prefabs handed to Glad.WeaponList; the names also
    /// pick the special cases in Weapon.
    /// </summary>
    public static readonly string[] WeaponNames = {
        "Wooden sword", "Iron sword", "Cleaver", "Gold chunk", "Corn", "Deadly seal", "Jalapeno", "Watermelon", "Coin hammer",
    };

    public static void Build()
    {
        // Paired with Host.EndScene at the end of Build; every object is made between the two
        // calls.
        Host.BeginScene();

        // Prefabs: kept under an inactive holder, as assets that are not in the scene.
        var prefabs = Obj("Prefabs", null, false).transform;
        var weapons = WeaponNames.Select(n => Weapon(n, prefabs)).ToArray();
        // Local helper: a particle effect prefab under the same holder, used for the special
        // weapon's effects.
        GameObject Effect(string n) { var go = Obj(n, prefabs); Add<ParticleSystem>(go); return go; }

        // Managers come first, so their singletons are set before the objects that read them wake.
        var data = Add<DataManager>(Obj("DataManager"));
        var gm = Add<GameManager>(Obj("GameManager"));
        var sound = Add<SoundManager>(Obj("SoundManager"));
        // Every audio source shares the SoundManager object: one for music, four for effects, one
        // for steps and two more effect sources, told apart only by the fields holding them.
        sound.bgmSource = Add<AudioSource>(sound.gameObject);
        sound.efxSources = Enumerable.Range(0, 4).Select(i => Add<AudioSource>(sound.gameObject)).ToArray();
        sound.stepSource = Add<AudioSource>(sound.gameObject);
        sound.safeEfxSource = Add<AudioSource>(sound.gameObject);
        sound.safeEfxSource2 = Add<AudioSource>(sound.gameObject);
        sound.clickSound = Clip("click");
        var localize = Add<Localize>(Obj("Localize"));
        // By their names, index 0 is the Korean title and 1 the English one.
        localize.titleImageList = new[] { new Sprite("title_kor"), new Sprite("title_eng") };
        Add<LocalizationManager>(Obj("LocalizationManager"));
        // One Purchaser is shared: the weapon shop, coin shop and settings all get this same
        // instance.
        var purchaser = Add<PurchaseManager.Purchaser>(Obj("Purchaser"));
        Add<AdManager>(Obj("AdManager"));
        var share = Add<RTShareManager>(Obj("RTShareManager"));
        // GameCenter sits on its own object but is reached through GameManager.
        gm.gameCenter = Add<GameCenter>(Obj("GameCenter"));

        // The arena.
        var glad = Add<Glad>(Obj("Glad"));
        // The weapon prefabs built above, in WeaponNames order.
        glad.WeaponList = weapons;
        glad.ani = Add<Animator>(glad.gameObject);
        glad.hand = Obj("hand", glad.transform).transform;
        Obj("SpecialWeaponEffect");
        var special = Add<SpecialWeapon>(Obj("SpecialWeapon"));
        special.cleaverParticle = Effect("Cleaver effect");
        special.goldChunkParticle = Effect("Gold chunk effect");
        special.cornParticle = Effect("Corn effect");
        special.deadlySealParticle = Effect("Deadly seal effect");
        special.jalapenoParticle = Effect("Jalapeno effect");
        special.watermelonParticle = Effect("Watermelon effect");
        // Glad reaches the special weapon, and through it the six effect prefabs, by this field.
        glad.specialWeapon = special;
        var board = Add<BoardManager>(Obj("Board"));
        board.backgroundAni = Add<Animator>(board.gameObject);
        var enemy = Add<SimpleEnemy>(Obj("SimpleEnemy"));
        // Placed at (1, 0.5, 0) in world space, with its animated body as a child so the body
        // moves with it.
        enemy.transform.position = new Vector3(1f, 0.5f, 0f);
        var enemyBody = Obj("SimpleEnemyAnimation", enemy.transform);
        Add<Animator>(enemyBody);
        Add<SimpleEnemyAnimation>(enemyBody);
        gm.glad = glad;
        gm.boardManager = board;
        gm.titleBgm = Clip("title bgm", 120f);

        var ui = Add<UiManager>(Obj("UiManager"));
        var canvas = Obj("Canvas").transform;
        // The canvas gets a sorting layer named UI; every menu below is one of its children.
        Add<UiSorting>(canvas.gameObject).sortingLayerName = "UI";
        // The coin counter hangs on the canvas itself, outside every menu, and starts at "0".
        gm.coinText = Txt("coinText", canvas, "0");
        var effects = Add<EffectManager>(Obj("EffectManager", canvas));
        effects.maxHit = Add<ParticleSystem>(Obj("maxHit", effects.transform));
        effects.reviveParticle = Add<ParticleSystem>(Obj("reviveEffect", effects.transform));
        effects.healText = Txt("healText", effects.transform);
        // The heal text's animator sits on the text's own object, so its heal trigger animates
        // that text.
        effects.healTextAni = Add<Animator>(effects.healText.gameObject);

        // Title.
        var start = Obj("startmenu", canvas);
        ui.startmenu = start;
        Add<Animator>(Obj("Panel", start.transform));
        gm.titleImage = Add<Image>(Obj("titleImage", start.transform));
        // Start belongs to GameManager, while the title's other buttons call UiManager.
        Btn("gameStart", start.transform, gm.gameStart);
        Btn("btnShowWeaponShop", start.transform, ui.btnShowWeaponShop);
        Btn("btnShowSetting", start.transform, ui.btnShowSetting);
        Btn("btnShowMoneyShop", start.transform, ui.btnShowMoneyShop);
        Btn("btnShowLootWeapon", start.transform, ui.btnShowLootWeapon);
        Btn("btnTipbox", start.transform, ui.btnTipbox);

        // In game.
        var ingame = Obj("ingame", canvas, false);
        ui.ingame = ingame;
        Btn("btnPause", ingame.transform, ui.btnPause);
        var hp = Add<HpGauge>(Obj("hpGauge", ingame.transform));
        // Each gauge draws with an Image on its own object.
        hp.gauge = Add<Image>(hp.gameObject);
        gm.hpGauge = hp;
        var power = Add<PowerGauge>(Obj("powerGauge", ingame.transform));
        power.gauge = Add<Image>(power.gameObject);
        power.gaugeAni = Add<Animator>(power.gameObject);
        gm.powerGauge = power;
        // SkillManager sits at the root, outside ingame, so it stays active while its buttons are
        // hidden.
        var skills = Add<SkillManager>(Obj("SkillManager"));
        var skillButtons = Obj("skillButtons", ingame.transform).transform;
        // Each skill button also carries a child text named count; skill 4's button later gets the
        // fury animator and particle too.
        skills.skill1Button = SkillButton("btnSkill1", skillButtons, skills.btnSkill1);
        skills.skill2Button = SkillButton("btnSkill2", skillButtons, skills.btnSkill2);
        skills.skill3Button = SkillButton("btnSkill3", skillButtons, skills.btnSkill3);
        skills.skill4Button = SkillButton("btnSkill4", skillButtons, skills.btnSkill4);
        skills.breakingEffectParticle = Add<ParticleSystem>(Obj("breakingEffect", ingame.transform));
        skills.breakingSound = Clip("breaking");
        // The guard gauge starts hidden; its animator is on a child.
        skills.guardGaugeGameObject = Obj("guardGauge", ingame.transform, false);
        Add<Image>(skills.guardGaugeGameObject);
        Add<Animator>(Obj("guardGaugeAni", skills.guardGaugeGameObject.transform));
        skills.guardShildAni = Add<Animator>(Obj("guardShield", ingame.transform));
        skills.skill3OnSound = Clip("guard on");
        skills.skill3DamageSound = Clip("guard damage");
        skills.bloodCounterManager = Add<BloodCounterManager>(Obj("bloodCounter", ingame.transform));
        skills.bloodCounterManager.countText = Txt("bloodCount", skills.bloodCounterManager.transform, "0");
        skills.furyStartEffectParticle = Add<ParticleSystem>(Obj("furyStartEffect", ingame.transform));
        skills.furyRedParticle = Add<ParticleSystem>(Obj("furyRed", ingame.transform));
        skills.furySmokeParticle = Add<ParticleSystem>(Obj("furySmoke", ingame.transform));
        skills.furySound = Clip("fury");
        skills.furyValue = 20f;
        // Added straight onto skill 4's button, so the fury animation belongs to that button's
        // object.
        skills.furyBtnAni = skills.skill4Button.gameObject.AddComponent<Animator>();
        skills.furyBtnParticle = Add<ParticleSystem>(Obj("furyBtnEffect", skills.skill4Button.transform));
        skills.furyBtnSkillAddSound = Clip("fury add");
        gm.skillManager = skills;

        // Weapon shop: the scroll's children are the weapons alone.
        var shop = Obj("weaponshop", canvas, false);
        ui.weaponshop = shop;
        var scroll = Add<ScrollController>(Obj("scroll", shop.transform));
        scroll.glad = glad;
        scroll.purchaserManager = purchaser;
        // Name, price and effect texts and the three buttons hang off the shop, not the scroll,
        // which keeps the scroll's children to weapons.
        scroll.weaponName = Txt("weaponName", shop.transform);
        scroll.weaponPrice = Txt("weaponPrice", shop.transform);
        scroll.weaponEffectInfoText = Txt("weaponEffectInfo", shop.transform, "special effect");
        // ScrollController keeps these as GameObjects, so it holds the button objects rather than
        // their Button components.
        scroll.shareButton = Btn("btnShare", shop.transform, scroll.btnShare).gameObject;
        scroll.startButton = Btn("btnChangeWeapon", shop.transform, scroll.btnChangeWeapon).gameObject;
        scroll.buyButton = Btn("btnPurchase", shop.transform, scroll.btnPurchase).gameObject;
        scroll.ticSound = Clip("tic");

        // Coin shop.
        var money = Add<MoneyShop>(Obj("moneyshop", canvas, false));
        ui.moneyshop = money.gameObject;
        money.purchaser = purchaser;
        // Price texts follow the button names: moneyItem1 to moneyItem4 go with btnBuyCoin099 to
        // btnBuyCoin9999.
        money.moneyItem1 = Txt("price099", money.transform);
        money.moneyItem2 = Txt("price499", money.transform);
        money.moneyItem3 = Txt("price2499", money.transform);
        money.moneyItem4 = Txt("price9999", money.transform);
        Btn("btnBuyCoin099", money.transform, money.btnBuyCoin099);
        Btn("btnBuyCoin499", money.transform, money.btnBuyCoin499);
        Btn("btnBuyCoin2499", money.transform, money.btnBuyCoin2499);
        Btn("btnBuyCoin9999", money.transform, money.btnBuyCoin9999);
        // Closing the coin shop is UiManager's handler, not MoneyShop's.
        Btn("btnHideMoneyShop", money.transform, ui.btnHideMoneyShop);

        // Settings, with the language toggles in one group.
        var setting = Add<Setting>(Obj("setting", canvas, false));
        ui.setting = setting.gameObject;
        setting.purchaser = purchaser;
        // The Image is added to the toggle button's own object, so the music and sound icons are
        // those buttons.
        setting.MusicImg = Add<Image>(Btn("btnMusicToggle", setting.transform, setting.btnMusicToggle).gameObject);
        setting.SoundImg = Add<Image>(Btn("btnSoundToggle", setting.transform, setting.btnSoundToggle).gameObject);
        setting.restoreButton = Btn("btnRestorePurchase", setting.transform, setting.btnRestorePurchase).gameObject;
        Btn("btnClose", setting.transform, setting.btnClose);
        Btn("btnShowLanguage", setting.transform, setting.btnShowLanguage);
        // Starts hidden; it holds both the ToggleGroup and the language toggles.
        setting.languageFrame = Obj("languageFrame", setting.transform, false);
        var languages = Add<ToggleGroup>(setting.languageFrame);
        // English starts on and Korean off, and both join the same group.
        setting.languageEng = LanguageToggle("language eng", languages, setting, true);
        setting.languageKor = LanguageToggle("language kor", languages, setting, false);
        Btn("btnCloseLanguage", setting.languageFrame.transform, setting.btnCloseLanguage);

        // Results, end menu and revive offer.
        var result = Add<TorraRen.Result>(Obj("result", canvas, false));
        ui.result = result.gameObject;
        result.scoreText = Txt("score", result.transform, "0");
        result.bestText = Txt("best", result.transform, "0");
        Btn("btnShowFunYesMenu", result.transform, ui.btnShowFunYesMenu);
        Btn("btnShowFunNoMenu", result.transform, ui.btnShowFunNoMenu);
        var end = Obj("endmenu", canvas, false);
        ui.endmenu = end;
        Btn("btnReviveResetAndInitTitle", end.transform, ui.btnReviveResetAndInitTitle);
        Btn("btnShowMoneyShopOnResult", end.transform, ui.btnShowMoneyShopOnResult);

        var revive = Add<ReviveMenu>(Obj("revive", canvas, false));
        ui.revive = revive.gameObject;
        revive.powerGaugeImage = Add<Image>(Obj("reviveGauge", revive.transform));
        revive.powerGaugeAni = Add<Animator>(revive.powerGaugeImage.gameObject);
        revive.checkBtn = Btn("btnStopReviveGauge", revive.transform, revive.btnStopReviveGauge).gameObject;
        revive.buyBtn = Btn("btnStartReviveWithCoin", revive.transform, revive.btnStartReviveWithCoin).gameObject;
        // The gold text is a child of the coin button, so it shows and hides with it.
        revive.txtGold = Txt("gold", revive.buyBtn.transform);
        revive.adBtn = Btn("btnStartReviveWithAd", revive.transform, revive.btnStartReviveWithAd).gameObject;
        // Another btnClose, so Runner needs revive/btnClose to reach this one.
        Btn("btnClose", revive.transform, revive.btnClose);
        revive.txtHp = Txt("txtHp", revive.transform, "HP").gameObject;
        revive.txtAddValueHp = Txt("txtAddValueHp", revive.transform).gameObject;
        revive.imgBeforePotion = Add<Image>(Obj("imgBeforePotion", revive.transform)).gameObject;
        revive.imgAfterPotion = Add<Image>(Obj("imgAfterPotion", revive.transform)).gameObject;
        revive.perfectTouchSound = Clip("perfect");
        revive.checkSound = Clip("check");
        revive.incresePosionSound = Clip("potion");
        revive.solsolParticle1 = Add<ParticleSystem>(Obj("solsol1", revive.transform));
        revive.solsolParticle2 = Add<ParticleSystem>(Obj("solsol2", revive.transform));
        revive.solsolParticle3 = Add<ParticleSystem>(Obj("solsol3", revive.transform));

        var pause = Obj("pause", canvas, false);
        ui.pause = pause;
        Add<Image>(pause);
        // The resume button is a grandchild of pause, under pausePanel.
        Btn("btnResume", Obj("pausePanel", pause.transform).transform, ui.btnResume);

        var endband = Add<EndbandManager>(Obj("endband", canvas, false));
        ui.endbandManager = endband;
        var band = Add<Band>(Obj("band", endband.transform));
        Txt("bandText", band.transform, "NEW RECORD");
        // The EndbandManager gets an array holding only this one band.
        endband.bands = new[] { band };

        // Loot box.
        var loot = Add<LootWeapon>(Obj("lootWeapon", canvas, false));
        ui.lootWeapon = loot.gameObject;
        // Three stages: before starts active, loot and after start inactive.
        loot.before = Obj("before", loot.transform);
        loot.before_coinText = Txt("coin", loot.before.transform, "100");
        loot.before_buyButton = Btn("btnBuyWeapon", loot.before.transform, loot.btnBuyWeapon);
        Btn("btnClose", loot.before.transform, loot.btnClose);
        loot.loot = Obj("loot", loot.transform, false);
        loot.loot_ani = Add<Animator>(loot.loot);
        // The animation controller gets a back reference so its code can reach LootWeapon.
        Add<LootWeapon_lootAnimationController>(loot.loot).lootWeapon = loot;
        Add<Image>(Obj("Panel", loot.loot.transform));
        loot.after = Obj("after", loot.transform, false);
        loot.after_ani = Add<Animator>(loot.after);
        // Three inactive children held by no field.
        foreach (string n in new[] { "ShareScreen", "Twitter", "Start" }) Obj(n, loot.after.transform, false);
        Add<Image>(Obj("white front2", loot.after.transform));
        loot.weaponImage = Add<Image>(Obj("weaponImage", loot.after.transform));
        loot.weaponText = Txt("weaponText", loot.after.transform);
        Btn("btnCloseAndGoTitle", loot.after.transform, loot.btnCloseAndGoTitle);
        loot.lootWeaponSound = Clip("loot");
        loot.lootWeaponFinishSound = Clip("loot finish");

        // UiManager keeps the Adreward component here, not its GameObject as with most panels.
        ui.adReward = Add<Adreward>(Obj("adReward", canvas, false));
        Txt("rewardCoin", ui.adReward.transform);
        ui.exitqa = Obj("exitqa", canvas, false);
        Btn("btnCancelExitQa", ui.exitqa.transform, ui.btnCancelExitQa);
        Btn("btnYesExit", ui.exitqa.transform, ui.btnYesExit);
        ui.fadeScreen = Obj("fadeScreen", canvas, false);
        Add<Image>(ui.fadeScreen);

        // The fury orb and its info panel.
        ui.furyOrb = Obj("furyOrb", canvas, false);
        // The orb and its info panel both go through Orb, since OrbGaugeInfo is an OrbGauge; each
        // gets its own gauge, wave, texts and level-up objects.
        Orb(Add<OrbGauge>(ui.furyOrb));
        Btn("btnShowFuryInfo", ui.furyOrb.transform, ui.btnShowFuryInfo);
        ui.furyInfo = Add<FuryInfor>(Obj("furyInfo", canvas, false));
        // Two components on one object: FuryInfor is what UiManager holds, OrbGaugeInfo is the
        // gauge.
        var info = Add<OrbGaugeInfo>(ui.furyInfo.gameObject);
        Orb(info);
        info.expValue = Txt("expValue", info.transform);
        Btn("btnHideFuryInfo", ui.furyInfo.transform, ui.btnHideFuryInfo);

        ui.funYesMenu = Obj("funYesMenu", canvas, false);
        Btn("btnHideFunYesMenu", ui.funYesMenu.transform, ui.btnHideFunYesMenu);
        ui.funNoMenu = Obj("funNoMenu", canvas, false);
        Btn("btnHideFunNoMenu", ui.funNoMenu.transform, ui.btnHideFunNoMenu);
        ui.tipBox = Obj("tipBox", canvas, false);
        Btn("btnCloseTipBox", ui.tipBox.transform, ui.btnCloseTipBox);
        ui.houseAd = Add<HouseAd>(Obj("houseAd", canvas, false));

        // Debug tools.
        var debug = Obj("debug", canvas);
        Add<DebugLog>(debug).log = Txt("log", debug.transform);
        Add<FPSScript>(debug);
        var rt = Add<RTDebug>(debug);
        rt.runInBackground = true;
        rt.isViewTextureSizeLog = true;
        Btn("btnDataAllReset", debug.transform, rt.btnDataAllReset);
        Btn("btnRateRequest", debug.transform, rt.btnRateRequest);
        Btn("btnSceneChangeBtn", debug.transform, rt.btnSceneChangeBtn);
        Btn("btnCaptureToFile", debug.transform, rt.btnCaptureToFile);
        Btn("btnCaptureToRawImage", debug.transform, rt.btnCaptureToRawImage);
        Btn("btnShare", debug.transform, rt.btnShare);
        Btn("btnCustomEventTest", debug.transform, rt.btnCustomEventTest);
        Btn("btnInAppTest", debug.transform, rt.btnInAppTest);
        Btn("btnUserTest", debug.transform, rt.btnUserTest);
        Btn("btnItemCasting", debug.transform, rt.btnItemCasting);
        Btn("testDebug4", debug.transform, rt.testDebug4);
        // The share manager's capture target lives among the debug tools.
        share.rawImage = Add<RawImage>(Obj("captureImage", debug.transform));
        var adView = Obj("adTestView", debug.transform, false);
        var adTest = Add<AdTest>(Obj("btnBuy", adView.transform));
        // This Btn overload puts the Button on an object that already exists, here the AdTest's
        // own.
        Btn(adTest.gameObject, adTest.btnBuy);
        var adActive = Add<AdTestActive>(Obj("btnShowAdTestViewButton", debug.transform));
        // The view this button's component holds starts inactive.
        adActive.adTestViewObject = adView;
        Btn(adActive.gameObject, adActive.btnShowAdTestViewButton);

        Host.EndScene();
    }

    /// <summary>
    /// With false, SetParent keeps the new object's local position, rotation and scale instead of
    /// its world ones; active defaults to true and is applied after parenting.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the added component so call sites can fill its fields in one expression.
    /// </summary>
    static T Add<T>(GameObject go) where T : Component, new()
    {
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A child object with a Text; text defaults to empty.
    /// </summary>
    static Text Txt(string name, Transform parent, string text = "")
    {
        var t = Add<Text>(Obj(name, parent));
        t.text = text;
        return t;
    }

    static Button Btn(string name, Transform parent, UnityAction onClick)
    {
        return Btn(Obj(name, parent), onClick);
    }

    static Button Btn(GameObject go, UnityAction onClick)
    {
        // The listener is the handler passed in, bound to its own component instance.
        var b = Add<Button>(go);
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// The child text is named count and held by no field, so it is reached only by name.
    /// </summary>
    static Button SkillButton(string name, Transform parent, UnityAction onClick)
    {
        var b = Btn(name, parent, onClick);
        Txt("count", b.transform);
        return b;
    }

    /// <summary>
    /// isOn is set before the group and listener, so the initial value fires no handler; after
    /// that, every change of isOn, on or off, calls btnSelectLanguage with this toggle.
    /// </summary>
    static Toggle LanguageToggle(string name, ToggleGroup group, Setting setting, bool isOn)
    {
        var t = Add<Toggle>(Obj(name, group.transform));
        t.isOn = isOn;
        t.group = group;
        t.onValueChanged.AddListener(on => setting.btnSelectLanguage(t));
        return t;
    }

    /// <summary>
    /// Fills an orb's fields with new children of the orb: gauge image, wave, two texts, and an
    /// inactive levelUp holder with its animator and controller.
    /// </summary>
    static void Orb(OrbGauge orb)
    {
        orb.gauge = Add<Image>(Obj("gauge", orb.transform));
        orb.wave = Obj("wave", orb.transform);
        orb.gaugeText = Txt("gaugeText", orb.transform);
        orb.levelText = Txt("levelText", orb.transform);
        var levelUp = Obj("levelUp", orb.transform, false);
        orb.levelUpAni = Add<Animator>(levelUp);
        Add<LevelUpAnimationController>(levelUp);
        orb.levelUpSound = Clip("level up");
    }

    // A weapon prefab with its sprite; "Corn" keeps it on its first child, and "Gold chunk" has particles.
    static GameObject Weapon(string name, Transform prefabs)
    {
        var go = Obj(name, prefabs);
        // For Corn the sprite sits on a child named sprite, so that prefab's root has no
        // SpriteRenderer; every other weapon keeps it on the root.
        var holder = name == "Corn" ? Obj("sprite", go.transform) : go;
        Add<SpriteRenderer>(holder).sprite = new Sprite(name);
        // Only Gold chunk gets a sparkle child with particles.
        if (name == "Gold chunk") Add<ParticleSystem>(Obj("sparkle", go.transform));
        return go;
    }

    /// <summary>
    /// Clips are named and default to half a second; the title music is given 120 seconds.
    /// </summary>
    static AudioClip Clip(string name, float length = 0.5f)
    {
        return new AudioClip(name, length);
    }
}
