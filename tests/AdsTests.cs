/*
 * Tests the ad layer from a fresh main menu. Each test advances time and taps through Run, then
 * checks either the logged network calls or the static state on LanteVexADS and the placement
 * panels. The web feed fills four placements plus the promotion, and panels appear only after it
 * has loaded. When no interstitial is loaded, the level-end path requests one and shows the
 * promotion instead.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void NetworksStartOncePerRunAndTheIdsAreCopied()
    {
        // At 0.1 s, the first nine log lines are the startup calls in this exact order. Take(9)
        // ignores anything logged afterwards.
        Run("wait 0.1");
        Assert.Equal(new[] { "Admob.initAdmob admob-banner-1 admob-inter-1", "Admob.loadInterstitial", "Advertisement.Initialize unity-1",
            "HeyzapAds.Start heyzap-1 0", "HZInterstitialAd.Fetch", "StartAppWrapper.init", "StartAppWrapper.loadAd",
            "Vungle.init vungle-app-1 [vungle-placement-1]", "Vungle.loadAd vungle-placement-1" }, Engine.log.Take(9));
        // The configured IDs are also copied into static fields, which is where they are read from
        // here.
        Assert.Equal(("vungle-placement-1", "admob-native-1", "admob-rewarded-1"),
            (LanteVexADS.vunglePlacementID_Static, LanteVexADS.admobNativeID_Static, LanteVexADS.admobRewardedID_Static));
        // Returning to scene 0 through the main menu does not start the networks again: AdsInit is
        // gone, and the init line is still logged only once.
        Run("play 1", "wait 5", "tap General MainMenu", "wait 5");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Null(GameObject.Find("AdsInit"));
        Assert.Equal(1, Count("Admob.initAdmob admob-banner-1 admob-inter-1"));
    }

    [Fact]
    public void FeedFillsThePlacementsAndThePromotion()
    {
        // One second is enough for the feed to load here, so both flags are set.
        Run("wait 1");
        Assert.True(LanteVexADS.adsAreReady && LanteVexADS.interIsReady);
        LanteVexADS.AD[] ads = { LanteVexADS.mainMenuAD, LanteVexADS.loadingScreenAD, LanteVexADS.gameplayAD, LanteVexADS.panelsAD, LanteVexADS.interAD };
        // The array order pairs each placement with its expected texture name, so a swap between
        // placements fails this check.
        Assert.Equal(new[] { "mainmenu.png", "loading.png", "gameplay.png", "panels.png", "promotion.png" }, ads.Select(ad => ad.ad_Icon.name));
        Assert.Equal("https://example.com/highway-legends", LanteVexADS.interAD.ad_link);
    }

    [Fact]
    public void FailedFeedDownloadLeavesTheAdsNotReady()
    {
        // Changing the feed URL makes the download fail. Neither flag is then set, the failure is
        // logged, and no placement panel is built.
        Find<LanteVexADS>("LanteVexADS").adsFeedURL += ".missing";
        Run("wait 2");
        Assert.False(LanteVexADS.adsAreReady || LanteVexADS.interIsReady);
        Assert.Contains(Engine.log, line => line.StartsWith("LanteVexADS: download failed"));
        Assert.Null(GameObject.Find("MainMenuADPanel"));
    }

    [Fact]
    public void WebADsShowTheirPlacementsOnceReadyAndOpenTheirLinks()
    {
        Run("wait 0.1");
        // At 0.1 s the feed has not loaded, so the main menu panel does not exist yet.
        Assert.Null(GameObject.Find("MainMenuADPanel"));
        Run("wait 2", "tap MainMenuAD ADLinkOpenButton");
        Assert.Equal("Night Drift", Find<Text>("MainMenuADHeading").text);
        Assert.Equal("Slide through the city after dark.", Find<Text>("MainMenuADBody").text);
        Assert.Equal("mainmenu.png", Find<RawImage>("MainMenuADPanel").texture.name);
        Assert.Contains("Application.OpenURL https://example.com/night-drift", Engine.log);
        // Two seconds after starting level 1, the loading screen shows its own placement. Three
        // more seconds reach the gameplay scene, with the gameplay and panels placements.
        Run("play 1", "wait 2");
        Assert.Equal("Truck Hauler", Find<Text>("LoadingADHeading").text);
        Run("wait 3");
        Assert.Equal(("Bike Stunts", "Parking Master"), (Find<Text>("GameplayADHeading").text, Find<Text>("PanelsADHeading").text));
    }

    [Fact]
    public void WithAdsRemovedTheWebADIsLeftAlone()
    {
        // With ADSUNLOCK saved, the heading stays empty even after the feed has had time to load.
        Run("save ADSUNLOCK 1", "wait 3");
        Assert.Equal("", Find<Text>("MainMenuADHeading").text);
    }

    [Fact]
    public void RevolvingADShowsTheFourPlacementsInTurn()
    {
        Run("wait 1");
        string[] shown = new string[5];
        // Every 2 s the revolving panel moves to the next placement. The fifth read wraps back to
        // the first: Night Drift, Truck Hauler, Bike Stunts, Parking Master, Night Drift.
        for (int i = 0; i < 5; i++)
        {
            Run("wait 2");
            shown[i] = Find<Text>("RevolvingADHeading").text;
            // The tap at step 3, while Parking Master shows, must open only that link, so the
            // button follows the current heading.
            if (i == 3) Run("tap RevolvingAD ADLinkOpenButton");
        }
        Assert.Equal(new[] { "Night Drift", "Truck Hauler", "Bike Stunts", "Parking Master", "Night Drift" }, shown);
        Assert.Equal(new[] { "Application.OpenURL https://example.com/parking-master" }, Engine.log.Where(line => line.Contains("OpenURL")));
    }

    [Theory]
    [InlineData("tap Promotion ADLinkOpenButton", true)]
    [InlineData("tap Promotion ADCloseButton", false)]
    [InlineData("key escape", false)]
    public void PromotionShowsWhenReadyAndCloses(string close, bool linkOpened)
    {
        GambitInter promotion = Find<GambitInter>("Promotion");
        // Before the feed is ready, ShowInter shows nothing.
        promotion.StartCoroutine(promotion.ShowInter());
        Assert.Null(GameObject.Find("PromotionPanel"));
        Run("wait 1");
        promotion.StartCoroutine(promotion.ShowInter());
        Assert.Equal("promotion.png", Find<RawImage>("PromotionPanel").texture.name);
        Assert.Contains("Admob.removeBanner defaultBanner", Engine.log);
        // Every way of closing hides the panel, but only the link button opens the promotion's
        // link.
        Run(close, "wait 0.1");
        Assert.Null(GameObject.Find("PromotionPanel"));
        Assert.Equal(linkOpened, Engine.log.Contains("Application.OpenURL https://example.com/highway-legends"));
    }

    [Theory]
    [InlineData(true, 0, "Admob.showInterstitial", false)]
    [InlineData(false, 0, "Admob.loadInterstitial", true)]
    [InlineData(true, 1, null, false)]
    public void LevelEndAndPauseAdsShowTheInterstitialOrRequestOneWithThePromotion(bool ready, int adsUnlock, string call, bool promotion)
    {
        Run("wait 1");
        // Calling showInterstitial once uses up the loaded interstitial, so none is ready when the
        // level ends.
        if (!ready) admob.Admob.Instance().showInterstitial();
        PlayerPrefs.SetInt("ADSUNLOCK", adsUnlock);
        // Clearing the log leaves only the calls made by LevelCompletedAD. With ADSUNLOCK at 1,
        // neither an interstitial call nor the promotion appears.
        Engine.log.Clear();
        LanteVexADS.LevelCompletedAD();
        Assert.Equal(call is null ? new string[0] : new[] { call }, Engine.log.Where(line => line.EndsWith("Interstitial")));
        Assert.Equal(promotion, GameObject.Find("PromotionPanel") != null);
    }
}
