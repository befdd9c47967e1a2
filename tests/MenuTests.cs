/*
 * Checks the title's settings and the back key. Music and sound toggles are saved as "0" or "1"
 * strings and shown in red or white. The language choice is saved as a SystemLanguage number that
 * swaps the title image. Repeated Escape presses close panels in reverse order, pause a running
 * game and time out the exit prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MusicAndSoundTogglesAreSavedAndFollowed()
    {
        Start();
        Run("click btnShowSetting", "click btnMusicToggle");
        Assert.Equal("0", PlayerPrefs.GetString("music"));
        Assert.Equal(Color.red, Get<Image>("btnMusicToggle").color);
        // Turning music off also stops the SoundManager's AudioSource, and turning it back on
        // restarts it.
        Assert.False(SoundManager.isMusic);
        Assert.False(Get<AudioSource>("SoundManager").isPlaying);
        Run("click btnMusicToggle");
        Assert.Equal(Color.white, Get<Image>("btnMusicToggle").color);
        Assert.True(Get<AudioSource>("SoundManager").isPlaying);

        Run("click btnSoundToggle");
        Assert.Equal("0", PlayerPrefs.GetString("sound"));
        Assert.Equal(Color.red, Get<Image>("btnSoundToggle").color);
        Assert.False(SoundManager.isSound);
        Run("click btnSoundToggle");
        Assert.True(SoundManager.isSound);
    }

    [Fact]
    public void LanguageChoiceIsSavedAndRedrawsTheTitle()
    {
        Start();
        Run("click btnShowSetting", "click btnShowLanguage");
        // English is the default in a fresh process.
        Assert.True(Get<Toggle>("language eng").isOn);
        Run("click language kor");
        // The choice is stored as the SystemLanguage number, and picking one closes the language
        // frame.
        Assert.Equal((int)SystemLanguage.Korean, PlayerPrefs.GetInt("language"));
        Assert.False(Active("languageFrame"));
        Assert.Equal("title_kor", Get<Image>("titleImage").sprite.name);
        Run("click btnShowLanguage", "click language eng");
        Assert.Equal("title_eng", Get<Image>("titleImage").sprite.name);
    }

    [Fact]
    public void BackClosesTheLanguageFrameBeforeTheSettings()
    {
        Start();
        // Back works as a stack: the first Escape closes the language frame and keeps the settings
        // open, and the second closes the settings and empties uiStack.
        Run("click btnShowSetting", "click btnShowLanguage", "key Escape");
        Assert.False(Active("languageFrame"));
        Assert.True(Active("setting"));
        Run("key Escape");
        Assert.False(Active("setting"));
        Assert.Empty(UiManager.instance.uiStack);
    }

    [Fact]
    public void BackClosesEachPanel()
    {
        Start(coins: 100);
        // The 0.2 second wait lets the weapon shop finish opening before back closes it.
        Run("click btnShowWeaponShop", "wait 0.2", "key Escape");
        Assert.True(Active("startmenu"));
        Assert.False(Active("weaponshop"));
        Run("click btnShowMoneyShop", "key Escape");
        Assert.False(Active("moneyshop"));
        Run("click btnShowLootWeapon", "key Escape");
        Assert.False(Active("lootWeapon"));
        Run("click gameStart", "wait 0.6", "click btnShowFuryInfo");
        Assert.True(Active("furyInfo"));
        Run("key Escape");
        Assert.False(Active("furyInfo"));
        // After game over, Escape leaves the revive panel for the end menu. Each sub-menu then
        // closes on Escape while Glad stays active, and a last Escape fades to the title within
        // 2.5 seconds.
        Run("call GameManager gameOver", "key Escape");
        Assert.True(Active("endmenu"));
        Run("click btnShowFunYesMenu", "key Escape");
        Assert.False(Active("funYesMenu"));
        Run("click btnShowFunNoMenu", "key Escape");
        Assert.False(Active("funNoMenu"));
        Assert.True(Active("Glad"));
        Run("key Escape", "wait 2.5");
        Assert.True(Active("startmenu"));
        Assert.Equal(SystemStat.Title, GameManager.instance.systemStat);
    }

    [Fact]
    public void BackPausesARunningGameButNotAfterGameOver()
    {
        Start();
        Run("click gameStart", "wait 0.6", "key Escape");
        Assert.True(Active("pause"));
        // Pausing sets the time scale to 0. Resume restores 1 but keeps uiStackLock set until the
        // 0.6 second wait has passed.
        Assert.Equal(0f, Time.timeScale);
        Run("click btnResume");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(UiManager.instance.uiStackLock);
        Run("wait 0.6");
        Assert.False(UiManager.instance.uiStackLock);
        Assert.False(Active("pause"));

        // Once the game is over, Escape goes to the end menu instead of the pause panel.
        Run("call GameManager gameOver", "key Escape");
        Assert.False(Active("pause"));
        Assert.True(Active("endmenu"));
    }

    [Fact]
    public void ExitPromptCancelsItselfAndQuits()
    {
        Start();
        // On the title, Escape opens the exit prompt, which closes itself by 3.1 seconds.
        Run("key Escape");
        Assert.True(Active("exitqa"));
        Run("wait 3.1");
        Assert.False(Active("exitqa"));
        Assert.Empty(UiManager.instance.uiStack);
        // Closed by back, the prompt's timer stops with it and does not close the next prompt.
        Run("key Escape", "key Escape", "wait 2", "key Escape", "wait 1.5");
        // The first prompt would be 3.5 seconds old here, past its timeout, while the new one is
        // 1.5 seconds old; the next 1.6 seconds bring it to 3.1 and close it.
        Assert.True(Active("exitqa"));
        Run("wait 1.6");

        // Opened while the end menu fades back to the title, then cancelled or timed out.
        string[] backToTitleAndPrompt = { "click gameStart", "wait 0.6", "call GameManager gameOver", "key Escape", "key Escape", "key Escape" };
        // The three Escapes close the revive panel, leave the end menu, and open the exit prompt
        // while the fade to the title is still running.
        Run(backToTitleAndPrompt);
        // Cancelling the prompt lets the fade finish, and the fade screen is gone after 2.5
        // seconds.
        Run("key Escape", "wait 2.5");
        Assert.True(Active("startmenu"));
        Assert.False(Active("fadeScreen"));
        Run(backToTitleAndPrompt);
        // Letting the prompt time out during the fade still ends in the Title state.
        Run("wait 3.1");
        Assert.False(Active("exitqa"));
        Assert.Equal(SystemStat.Title, GameManager.instance.systemStat);

        Run("key Escape");
        // Confirming exit makes Execute return false for that command and sets Host.quitRequested.
        Assert.False(game.Execute("click btnYesExit"));
        Assert.True(Host.quitRequested);
    }
}
