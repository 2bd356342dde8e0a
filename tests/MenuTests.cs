/*
 * Checks the main menu from a fresh launch: level locking and unlocking, the menu car's drive-in,
 * ad setup and the removed-ads setting, the menu buttons, and the cross-promotion button fed by
 * the promo server process that GameTest starts. Prefs set before Launch act as saved progress,
 * since GameTest clears every static before each test.
 */
using System.Linq;
using GameAnalyticsSDK;
using Tapdaq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void ChosenCarAndLevelOpenTheGameButALockedLevelDoesNot()
    {
        Launch();
        Do("tap Menu OnCarSelect 2", "tap Menu OnLevelSelect 2");
        // An unset key reads 0, so LevelNo staying 0 with the Menu still there shows the locked
        // level 2 did not start.
        Assert.Equal(0, PlayerPrefs.GetInt("LevelNo"));
        Assert.NotNull(Obj("Menu"));
        Do("tap Menu OnLevelSelect 1");
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("CarKey"), PlayerPrefs.GetInt("LevelNo")));
        Assert.True(Shown("Car2") && Shown("Level1") && !Shown("Car1"));
    }

    [Fact]
    public void RewardedVideoUnlocksTheNextLevel()
    {
        Launch();
        // The rewarded video with argument level opens level 2, so the tap that was refused in the
        // test above now loads the game.
        Do("tap Menu ShowRewardedVideo level", "tap Menu OnLevelSelect 2");
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevels"));
        Assert.Contains("design level 1", GameAnalytics.events);
        Assert.NotNull(Obj("GameManager"));
    }

    [Fact]
    public void UnlockingStopsAtTheLastLevel()
    {
        PlayerPrefs.SetInt("UnlockLevels", 10);
        Launch();
        Do("tap Menu ShowRewardedVideo level");
        Assert.Equal(10, PlayerPrefs.GetInt("UnlockLevels"));
    }

    [Fact]
    public void MenuCarDrivesInAlongItsPath()
    {
        Launch();
        Do("wait 1");
        var x = Obj("MenuCar").transform.position.x;
        // After one second the car is still on its way from the negative x side; after 2.1 s it
        // must rest exactly at the origin.
        Assert.InRange(x, -11.9f, -0.1f);
        Do("wait 1.1");
        Assert.Equal("(0.00, 0.00, 0.00)", Obj("MenuCar").transform.position.ToString());
    }

    [Fact]
    public void AdsAreSetUpOncePerRunAndKeepEachSceneBannerPosition()
    {
        Launch();
        Assert.True(AdManager.IsInterstitialReady("default") && AdManager.IsRewardedVideoReady("default"));
        Assert.Equal("Top", S_AdsSetting.GetBannerPosition());
        Do("tap MenuButtons loadScene 0", "tap MenuButtons ShowBannerAd");
        // Console output is captured by GameTest, so exactly one ads init line shows that
        // reloading scene 0 did not set the ads up again.
        Assert.Single(output.ToString().Split('\n'), l => l.Trim() == "ads init");
        Assert.Equal(TDBannerPosition.TOP, AdManager.banner);
        Assert.Contains("initialize", GameAnalytics.events);
    }

    [Fact]
    public void RemovedAdsShowNothingButTheRewardedVideoStillLoadsAndPlays()
    {
        PlayerPrefs.SetInt("removead", 1);
        Launch();
        Do("tap MenuButtons ShowBannerAd", "tap MenuButtons ShowInterstitialAd", "tap Menu ShowRewardedVideo level");
        Assert.Null(AdManager.banner);
        Assert.DoesNotContain("STATIC_INTERSTITIAL (default)", output.ToString());
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevels"));
    }

    [Fact]
    public void InterstitialFallsBackToTheVideoWhenNoneIsReady()
    {
        Launch();
        // Auto reload off means the second interstitial tap finds no static one ready and must
        // show the video kind instead.
        TDSettings.getInstance().autoReloadAds = false;
        Do("tap MenuButtons ShowInterstitialAd", "tap MenuButtons ShowInterstitialAd");
        Assert.Contains("showing STATIC_INTERSTITIAL", output.ToString());
        Assert.Contains("showing VIDEO_INTERSTITIAL", output.ToString());
    }

    [Fact]
    public void MenuButtonsLoadAScene_ClearPrefsAndOpenAnAddress()
    {
        Launch();
        Do("tap Menu OnCarSelect 1", "tap MenuButtons ClearPlayPref", "tap MenuButtons OpenURL https://store.example/dev");
        Assert.Empty(PlayerPrefs.values);
        Assert.Equal("https://store.example/dev", Application.openedURLs.Single());
        Do("tap MenuButtons loadScene 1");
        Assert.NotNull(Obj("GameManager"));
    }

    [Fact]
    public void MoreGamesShowsTheCampaignIconAndATapOpensTheGame()
    {
        Launch();
        Do("wait 0.5");
        Assert.True(Shown("PromoButton"));
        Assert.Equal(512, Script<UnityEngine.UI.Image>("PromoButton").sprite.texture.height);
        Assert.True(ServerSaid("impressions for campaign 7"));
        Do("tap PromoButton");
        Assert.Contains("id=com.example.citytaxi", Application.openedURLs.Single());
        Assert.True(ServerSaid("clicks for campaign 7"));
    }

    [Fact]
    public void AnUnknownBundleLeavesTheMoreGamesButtonHidden()
    {
        Launch();
        // The identifier is changed after launch, so scene 0 is reloaded for the menu to ask the
        // server again with the unknown bundle.
        Application.identifier = "com.unknown.game";
        Do("tap MenuButtons loadScene 0", "wait 0.5");
        Assert.Contains("no campaign for com.unknown.game", output.ToString());
        Assert.False(Shown("PromoButton"));
    }
}
