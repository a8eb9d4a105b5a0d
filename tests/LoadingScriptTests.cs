/*
 * Checks the loading screen on the way into level 1. It removes all banners, shows the
 * interstitial if one is loaded or requests one, removes the large banner and then opens scene 13.
 * With ADSUNLOCK at 1, only the banner removal happens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadingScriptTests : GameTest
{
    [Theory]
    [InlineData(true, 0, new[] { "Admob.removeAllBanner", "Admob.showInterstitial", "Admob.removeBanner LargeBanner" })]
    [InlineData(false, 0, new[] { "Admob.removeAllBanner", "Admob.loadInterstitial", "Admob.removeBanner LargeBanner" })]
    [InlineData(true, 1, new[] { "Admob.removeAllBanner" })]
    public void LoadingScreenShowsOrRequestsTheInterstitialThenOpensTheLevel(bool interstitialLoaded, int adsUnlock, string[] admob)
    {
        PlayerPrefs.SetInt("ADSUNLOCK", adsUnlock);
        // Waiting one second first is what makes the interstitial loaded.
        if (interstitialLoaded) Run("wait 1");
        // Time scale is zero beforehand, yet the level still opens after five seconds.
        Time.timeScale = 0;
        Engine.log.Clear();
        Run("play 1", "wait 5");
        Assert.Equal(admob, Engine.log.Where(line => line.StartsWith("Admob")));
        Assert.Equal(13, Application.loadedLevel);
    }
}
