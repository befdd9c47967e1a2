/*
 * Drives full games through typed commands and checks what the scene shows. It covers starting a
 * game, game over and its revive gauge, paying for a revive with coins or an ad, and the end menu
 * with the return to the title. It also covers how often interstitials appear, skills by level and
 * the fury orb gauge. Each test calls Start first, then Run with click, wait, call and key
 * commands in order. The waits let animations and fades finish before the asserts. GameOverAndStop
 * is the shared path to a stopped revive gauge.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
    /// <summary>
    /// Passes maxHp through XOR32 before the test compares it; in a fresh run the result is 110.
    /// </summary>
    int PlainMaxHp { get { return GameManager.instance.XOR32(GameManager.instance.maxHp); } }

    [Fact]
    public void GameStartShowsTheGameAndGameOverOffersARevive()
    {
        Start();
        Run("click gameStart");
        Assert.Equal(SystemStat.InGame, GameManager.instance.systemStat);
        Assert.Equal(1, GameManager.instance.playCnt);
        // aniLock is already set when the start click lands, before the 0.6 second wait that lets
        // the in-game view appear.
        Assert.True(GameManager.instance.aniLock);
        Run("wait 0.6");
        Assert.True(Active("ingame"));
        Assert.True(Active("furyOrb"));
        Assert.False(Active("startmenu"));
        Assert.Equal(110, PlainMaxHp);
        Assert.Equal(1f, Get<Image>("hpGauge").fillAmount);

        // Game over is forced by calling the method directly rather than by play; the revive panel
        // then starts its gauge and the skill buttons go inert.
        Run("call GameManager gameOver");
        Assert.Equal(InGameStat.GameOver, GameManager.instance.inGameStat);
        Assert.True(Active("revive"));
        Assert.Equal("gaugeOn", Get<Animator>("reviveGauge").lastTrigger);
        Assert.False(Get<Button>("btnSkill1").interactable);
    }

    /// <summary>
    /// Starts a game, waits for the in-game view and forces game over. It then sets the gauge fill
    /// by hand so the stop lands at a chosen point rather than wherever the animation is. The 0.4
    /// second wait lets the stop's result show.
    /// </summary>
    void GameOverAndStop(float fill)
    {
        Run("click gameStart", "wait 0.6", "call GameManager gameOver");
        Get<Image>("reviveGauge").fillAmount = fill;
        Run("click btnStopReviveGauge", "wait 0.4");
    }

    [Fact]
    public void PerfectStopRestoresFullHpAndBlinks()
    {
        Start();
        // 0.96 counts as a perfect stop: the fill snaps to 1, the full 110 HP comes back, and the
        // maxHit particles stop within 0.3 seconds before the gauge turns green.
        GameOverAndStop(0.96f);
        Assert.Equal(1f, Get<Image>("reviveGauge").fillAmount);
        Assert.Equal("+110", Get<Text>("txtAddValueHp").text);
        Assert.True(Get<ParticleSystem>("maxHit").isPlaying);
        Run("wait 0.3");
        Assert.False(Get<ParticleSystem>("maxHit").isPlaying);
        Assert.Equal(Color.green, Get<Image>("reviveGauge").color);
    }

    [Fact]
    public void PartialStopRestoresItsShareAndEarlyStopsAreFloored()
    {
        Start();
        GameOverAndStop(0.5f);
        // Half the gauge restores half of 110, so the text reads +55.
        Assert.Equal("+55", Get<Text>("txtAddValueHp").text);
        // Two backs leave the revive panel and then the end menu, and 2.5 seconds covers the fade
        // back to the title before the second game.
        Run("key Escape", "key Escape", "wait 2.5");
        GameOverAndStop(0f);
        // A stop at zero is raised to 0.011, which gives 110 × 0.011 = 1.21, shown as +1.
        Assert.Equal(0.011f, Get<Image>("reviveGauge").fillAmount);
        Assert.Equal("+1", Get<Text>("txtAddValueHp").text);
    }

    [Fact]
    public void CoinReviveDoublesItsPriceAndSendsTheShortToTheCoinShop()
    {
        Start(coins: 60);
        GameOverAndStop(0.5f);
        // The first coin revive costs 25, so 60 − 25 leaves 35.
        Assert.Equal("25", Get<Text>("gold").text);
        Run("click btnStartReviveWithCoin");
        Assert.Equal(35, Coins);
        Assert.False(Active("revive"));
        Run("wait 0.6");
        // After the revive, play resumes in the Ready state once the 0.6 second wait passes.
        Assert.Equal(InGameStat.Ready, GameManager.instance.inGameStat);
        Assert.True(Active("ingame"));

        // The second game over in the same run shows 50, twice the first price, in red because
        // only 35 coins are left. The click then keeps the coins at 35 and opens the coin shop.
        Run("call GameManager gameOver", "click btnStopReviveGauge", "wait 0.4");
        Assert.Equal("50", Get<Text>("gold").text);
        Assert.Equal(Color.red, Get<Text>("gold").color);
        Run("click btnStartReviveWithCoin");
        Assert.Equal(35, Coins);
        Assert.True(Active("moneyshop"));
    }

    [Fact]
    public void AdReviveThroughUnityAdsIsOfferedOnce()
    {
        Start();
        GameOverAndStop(1f);
        Run("click btnStartReviveWithAd");
        // The success line must match the logged message exactly.
        Assert.Contains("부활광고보기 성공", logs);
        Assert.True(GameManager.instance.reviveAdViewed);
        Assert.False(Active("revive"));
        Run("wait 0.6", "call GameManager gameOver", "click btnStopReviveGauge", "wait 0.4");
        // reviveAdViewed stays set for the rest of the run, so the ad button is off at the next
        // game over.
        Assert.False(Get<Button>("btnStartReviveWithAd").interactable);
    }

    [Fact]
    public void AdReviveFallsBackToAdMob()
    {
        Start();
        // With Unity Ads reporting no ads, the button stays on and the reward comes through AdMob
        // instead; reviveCounter counts that one revive.
        Advertisement.hasAds = false;
        GameOverAndStop(1f);
        Assert.True(Get<Button>("btnStartReviveWithAd").interactable);
        Run("click btnStartReviveWithAd");
        Assert.Contains("AdMob: reward video played", logs);
        Assert.True(GameManager.instance.reviveAdViewed);
        Assert.Equal(1, GameManager.instance.reviveCounter);
    }

    [Fact]
    public void EndMenuShowsScoreBestAndBandThenReturnsToTheTitle()
    {
        Start();
        Run("click gameStart", "wait 0.6");
        // Score is set directly, and revive/btnClose declines the revive to reach the end menu.
        GameManager.instance.score = 42;
        Run("call GameManager gameOver", "click revive/btnClose");
        Assert.True(Active("endmenu"));
        Assert.Equal("42", Get<Text>("score").text);
        // With no earlier best, 42 also becomes the best.
        Assert.Equal("42", Get<Text>("best").text);
        Assert.True(Active("band"));
        Assert.True(Get<Animator>("Glad").bools["resultMove"]);
        Run("click btnReviveResetAndInitTitle", "wait 2.5");
        Assert.True(Active("startmenu"));
        Assert.Equal(SystemStat.Title, GameManager.instance.systemStat);
        // Returning to the title resets reviveCounter to 0.
        Assert.Equal(0, GameManager.instance.reviveCounter);

        Run("click gameStart", "wait 0.6");
        GameManager.instance.score = 7;
        Run("call GameManager gameOver", "click revive/btnClose");
        Assert.Equal("7", Get<Text>("score").text);
        // A lower score of 7 leaves the best at 42.
        Assert.Equal("42", Get<Text>("best").text);
    }

    [Fact]
    public void InterstitialShowsOnPlays1And3And6()
    {
        Start();
        // Where is lazy, so the six games run only when ToArray enumerates them, in order 1 to 6.
        // Each play counts the interstitial log before and after one full cycle from start back to
        // title, and is kept if the count rose.
        var shownOn = Enumerable.Range(1, 6).Where(play => {
            int before = Count("AdMob: interstitial shown");
            Run("click gameStart", "wait 0.6", "call GameManager gameOver", "click revive/btnClose",
                "click btnReviveResetAndInitTitle", "wait 2.5");
            return Count("AdMob: interstitial shown") > before;
        });
        // Plays 2, 4 and 5 show no interstitial.
        Assert.Equal(new[] { 1, 3, 6 }, shownOn.ToArray());
    }

    [Fact]
    public void SkillCountersFollowTheLevel()
    {
        // Seeds exp with Level.minExp(35); the four counters then read 3, 6, 30 and 3.
        Start(exp: TorraRen.Level.minExp(35));
        Run("click gameStart", "wait 0.6");
        Assert.Equal(new[] { "3", "6", "30", "3" },
            new[] { "btnSkill1", "btnSkill2", "btnSkill3", "btnSkill4" }.Select(b => Get<Text>(b + "/count").text));
        Assert.True(Get<Button>("btnSkill1").interactable);

        // Start rebuilds the scene within the same test; with Level.minExp(5) every skill button
        // is inert.
        Start(exp: TorraRen.Level.minExp(5));
        Run("click gameStart", "wait 0.6");
        Assert.All(new[] { "btnSkill1", "btnSkill2", "btnSkill3", "btnSkill4" },
            b => Assert.False(Get<Button>(b).interactable));
    }

    [Fact]
    public void EachSkillDoesItsPart()
    {
        Start(exp: TorraRen.Level.minExp(30));
        // One use of skill 1 drops its count to 2, triggers breaking, starts the power gauge and
        // stops the Board animator.
        Run("click gameStart", "wait 0.6", "click btnSkill1");
        Assert.Equal("2", Get<Text>("btnSkill1/count").text);
        Assert.Equal("breaking", Get<Animator>("Glad").lastTrigger);
        Assert.Equal("gaugeOn", Get<Animator>("powerGauge").lastTrigger);
        Assert.Equal(0f, Get<Animator>("Board").speed);

        Run("click btnSkill2");
        Assert.Equal("+6", Get<Text>("healText").text);
        // Skill 2 heals 6 and its counter goes blank after one use.
        Assert.Equal("", Get<Text>("btnSkill2/count").text);
        Assert.True(Get<ParticleSystem>("reviveEffect").isPlaying);

        Run("click btnSkill3");
        Assert.True(Active("guardGauge"));
        // The guard absorbs damage: 15 halves the gauge, so it holds 30 here, and a second 15
        // empties it and ends skill 3.
        Run("call SkillManager guardDamage 15");
        Assert.Equal(0.5f, Get<Image>("guardGauge").fillAmount);
        Run("call SkillManager guardDamage 15");
        Assert.False(Active("guardGauge"));
        Assert.False(Get<SkillManager>("SkillManager").isActiveSkill3);

        Run("click btnSkill4");
        Assert.Equal("2", Get<Text>("btnSkill4/count").text);
        Assert.Equal("furyActive", Get<Animator>("Glad").lastTrigger);
        // Fury raises movingSpeed to 1.2 and, after the 0.6 second wait, turns skill 1's trigger
        // into furyBreaking.
        Assert.Equal(1.2f, GameManager.instance.movingSpeed);
        Run("wait 0.6", "click btnSkill1");
        Assert.Equal("furyBreaking", Get<Animator>("Glad").lastTrigger);
    }

    [Fact]
    public void OrbGaugeShowsLevelAndPercentAndReportsLevelUps()
    {
        // At exp 40 on level 1 the gauge reads 80%, and addGauge 1 moves it to 82%, 2 points per
        // unit at this level.
        Start(exp: 40);
        Run("click gameStart", "wait 0.6");
        Assert.Equal("lv. 1", Get<Text>("furyOrb/levelText").text);
        Assert.Equal("80%", Get<Text>("furyOrb/gaugeText").text);
        Run("call furyOrb addGauge 1");
        Assert.Equal("82%", Get<Text>("furyOrb/gaugeText").text);

        // exp is written into the save data directly so that the next addGauge crosses into level
        // 2.
        DataManager.instance.cData.exp = 110;
        Run("call furyOrb addGauge 9");
        Assert.Equal("lv. 2", Get<Text>("furyOrb/levelText").text);
        Assert.True(Active("furyOrb/levelUp"));
        // The level-up posts 2 to the fury leaderboard and unlocks the level-2 achievement but not
        // the level-10 one.
        Assert.Contains(Social.scores, s => s.leaderboardID == TorraRen.GPGS.leaderboard_fury_level && s.value == 2);
        Assert.Contains(Social.achievements, a => a.id == TorraRen.GPGS.achievement_fury_level_2);
        Assert.DoesNotContain(Social.achievements, a => a.id == TorraRen.GPGS.achievement_fury_level_10);
        // The level-up animation is finished before the info panel opens, which then shows 60/100.
        Run("call levelUp animationFinish");
        Run("click btnShowFuryInfo");
        Assert.Equal("60/100", Get<Text>("expValue").text);
    }
}
