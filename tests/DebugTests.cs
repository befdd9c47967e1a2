/*
 * Drives the scene through Run steps such as "click btnBuy", "call scroll changeVector2 -75" and
 * "wait 0.02", then checks logged lines, UI component state, PlayerPrefs, the active scene and
 * files on disk. Every test first calls Start, except the texture report test, which only calls
 * Scene.Build before creating its textures.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DebugTests : SceneTest
{
    [Fact]
    public void RewardAdButtonFollowsAdReadiness()
    {
        Start();
        Run("click btnShowAdTestViewButton");
        Assert.True(Active("adTestView"));
        Assert.Contains("Unity Ads: rewardedVideo played", logs);
        Assert.True(Get<Button>("btnBuy").interactable);
        Run("click btnBuy");
        Assert.Equal(2, Count("광고보기 성공"));

        Run("click btnShowAdTestViewButton");
        // Once hasAds is false, showing the view again must log the failure and leave btnBuy
        // disabled.
        Advertisement.hasAds = false;
        Run("click btnShowAdTestViewButton");
        Assert.Contains("Video failed to show.", logs);
        Assert.False(Get<Button>("btnBuy").interactable);
    }

    [Fact]
    public void DebugLogKeeps36LinesWithExceptionStacks()
    {
        Start();
        for (int i = 0; i < 40; i++) Debug.Log("line " + i);
        string log = Get<Text>("log").text;
        Assert.Equal(36, log.Split("\n [Log] : ").Length - 1);
        Assert.EndsWith("line 39", log);
        Assert.DoesNotContain("line 3\n", log);
        Assert.Equal(10, Get<Text>("log").fontSize);

        // The shop has not started, so the scroll has no weapons yet.
        Run("call scroll changeVector2 -75");
        Assert.Contains("[Exception] : ArgumentOutOfRangeException", Get<Text>("log").text);
        Assert.Contains("at ScrollController.updateWeaponScale", Get<Text>("log").text);
    }

    [Fact]
    public void FpsLabelShowsTheFrameRate()
    {
        Start();
        Run("show gui");
        string label = shown.ToString().Trim();
        Assert.StartsWith("<color=white><size=15>", label);
        // "<color=white><size=15>" is 22 characters, so the five after it are the rate, such as
        // "60.00", parsed with the invariant culture and expected near 60.
        Assert.InRange(double.Parse(label.Substring(22, 5), System.Globalization.CultureInfo.InvariantCulture), 59.5, 60.5);
    }

    [Fact]
    public void DataResetAndSceneSwitch()
    {
        Start(coins: 10);
        Run("click btnDataAllReset");
        Assert.False(PlayerPrefs.HasKey("coin"));
        Run("click btnSceneChangeBtn");
        Assert.Equal("TestScene", SceneManager.GetActiveScene().name);
        Run("click btnSceneChangeBtn");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TextureReportSkipsEditorTextures()
    {
        Scene.Build();
        var texture = new Texture2D(32, 32);
        new Texture2D(8, 8) { name = "d_icon" };
        Run("wait 0.02");
        string report = logs.Single(l => l.StartsWith("Texture2D Inspect: "));
        // 4096 B equals 32 × 32 × 4, and 4 KB is 4096 / 1024; the 8 × 8 "d_icon" texture is
        // registered by its constructor like any Object but must not appear in the report.
        Assert.Contains("Size#2 : Texture2D / Instance ID: " + texture.GetInstanceID() + " / Mem : 4096B / Total : 4KB", report);
        Assert.DoesNotContain("d_icon", report);
    }

    [Fact]
    public void CaptureWritesAPngAndSharesIt()
    {
        Start();
        Run("click btnCaptureToFile");
        string file = Path.Combine(Application.persistentDataPath, "capture.png");
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(file).Take(4));
        Run("click btnCaptureToRawImage");
        Assert.Equal(1920, Get<RawImage>("captureImage").texture.height);
        Run("click debug/btnShare");
        Assert.Equal(file, ShareSheet.file);
    }

    [Fact]
    public void JsonTestAndNtpTalkToTheServer()
    {
        Start();
        Run("click testDebug4");
        Assert.Contains("[waitforComm] response : {\"result\":\"ok\",\"version\":\"1.0.2\"}", logs);
        double now = RTDebug.LocalTime();
        // The NTP time must land within 60000 of the local clock either way, and no NTP failure
        // may be logged.
        Assert.InRange(RTDebug.NtpTime(), now - 60000, now + 60000);
        Assert.DoesNotContain("Could not get NTP time", logs);
    }
}
