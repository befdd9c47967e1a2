/*
 * Checks what a launch does with saved settings. A first run writes defaults, and an older saved
 * version is brought up to the current one while keeping its values. A bad music value resets the
 * settings, and an unsupported saved language falls back to the device's UI culture. Keys are
 * written to PlayerPrefs before Start so the game reads them as it builds the scene.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void FirstRunWritesDefaultsAndShowsTheTitle()
    {
        // A first run reads the invariant culture as English.
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        Start();
        Assert.Contains("<color=blue>FirstStart Setting Init...</color>", logs);
        Assert.Equal("1.0.2", PlayerPrefs.GetString("version"));
        Assert.Equal("1", PlayerPrefs.GetString("music"));
        Assert.Equal((int)SystemLanguage.English, PlayerPrefs.GetInt("language"));
        Assert.True(Active("startmenu"));
        Assert.False(Active("fadeScreen"));
        Assert.Equal("title_eng", Get<Image>("titleImage").sprite.name);
        Assert.Equal(SystemStat.Title, GameManager.instance.systemStat);
        Assert.True(Get<AudioSource>("SoundManager").isPlaying);
    }

    [Fact]
    public void OldVersionIsMigratedAndLoaded()
    {
        // Music stays off, the title stays Korean and the 250 coins show after the update to the
        // current version.
        PlayerPrefs.SetString("version", "1.0.0");
        PlayerPrefs.SetString("music", "0");
        PlayerPrefs.SetString("sound", "1");
        PlayerPrefs.SetInt("language", (int)SystemLanguage.Korean);
        Start(coins: 250);
        Assert.Equal("250", Get<Text>("coinText").text);
        Assert.Equal("1.0.2", PlayerPrefs.GetString("version"));
        Assert.False(Setting.isMusic);
        Assert.Equal("title_kor", Get<Image>("titleImage").sprite.name);
        Assert.False(Get<AudioSource>("SoundManager").isPlaying);
    }

    [Fact]
    public void BadMusicValueResetsTheSettings()
    {
        PlayerPrefs.SetString("version", "1.0.2");
        // The value "x" is rejected: the error is logged and music is saved back as "1".
        PlayerPrefs.SetString("music", "x");
        Start();
        Assert.Contains("setting file error!", logs);
        Assert.Equal("1", PlayerPrefs.GetString("music"));
    }

    [Fact]
    public void UnsupportedSavedLanguageFallsBackToTheDevicesLanguage()
    {
        var culture = CultureInfo.CurrentUICulture;
        // The device culture is set to ko-KR and restored after Start, so the fallback picks
        // Korean while later tests get the old culture back.
        CultureInfo.CurrentUICulture = new CultureInfo("ko-KR");
        PlayerPrefs.SetString("version", "1.0.2");
        PlayerPrefs.SetString("music", "1");
        PlayerPrefs.SetString("sound", "1");
        // Japanese is saved as the language; the load rejects it, logs the error and saves Korean
        // instead.
        PlayerPrefs.SetInt("language", (int)SystemLanguage.Japanese);
        Start();
        CultureInfo.CurrentUICulture = culture;
        Assert.Contains("<color=red>setting load error(not support language)!!</color>", logs);
        Assert.Equal((int)SystemLanguage.Korean, PlayerPrefs.GetInt("language"));
        Assert.Equal("title_kor", Get<Image>("titleImage").sprite.name);
    }
}
