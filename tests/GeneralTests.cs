/*
 * Drives General through level end, pause, quit, navigation, options and sound. It checks label
 * texts, the loaded scene, the time scale and the logged analytics and ad calls. In these tests
 * scene 0 is the main menu, 12 the loading screen and 13 the level.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GeneralTests : GameTest
{
    [Fact]
    public void GameOverShowsGarageWithOneEventAndOneAdPerScene()
    {
        Run("play 38", "wait 5");
        Engine.log.Clear();
        // Level 38 ends in game over at 5 distance with no close calls.
        Run("drive 5 0 0 0", "wait 1");
        Assert.Equal("GARAGE", Find<Text>("MainMenuLabel").text);
        Assert.Equal("GAMEOVER", Find<Text>("LevelCompleteLabel").text);
        // The event and the ad are each counted once, so the end handling does not repeat every
        // frame. The ad is either shown or requested, depending on readiness.
        Assert.Equal(1, Count("Analytics.CustomEvent \"Level 38\" LevelFailed=1"));
        Assert.Equal(1, Count("Admob.showInterstitial") + Count("Admob.loadInterstitial"));
    }

    [Theory]
    [InlineData(false, "NEXT LEVEL")]
    [InlineData(true, "MAIN MENU")]
    public void LevelCompleteOffersTheNextLevelUnlessDone(bool levelDone, string button)
    {
        // The static flag is set before play and picks the label of the end button.
        Scriptt.levelDone = levelDone;
        Run("play 1", "wait 5", "drive 5 0 0 0", "wait 1");
        Assert.Equal(button, Find<Text>("MainMenuLabel").text);
        Assert.Equal("LEVEL COMPLETE", Find<Text>("LevelCompleteLabel").text);
        Assert.True(MenuScript.check);
        Assert.Equal(1, Count("Analytics.CustomEvent \"Level 1\" LevelCompleted=1"));
    }

    [Fact]
    public void OutsideTheGameplaySceneOnlyTheAdComes()
    {
        Text label = null;
        // Registers scene 14, whose only content is built by this lambda: a General whose two
        // labels are one shared Text.
        Engine.Scene(14, "Other", () =>
        {
            General general = new GameObject("General").AddComponent<General>();
            general.mainMenuLabel = general.levelcompleteLabel = label = new GameObject("Label").AddComponent<Text>();
        });
        Engine.Load(14);
        Run("wait 0.1");
        General.levelComplete = true;
        Run("wait 1");
        // Outside the gameplay scene, the label stays empty and MenuScript.check stays false, but
        // the ad request still happens once.
        Assert.Equal("", label.text);
        Assert.False(MenuScript.check);
        Assert.Equal(1, Count("Admob.loadInterstitial"));
    }

    [Fact]
    public void PauseStopsTheGameWithAnAdAndResumeLetsItRun()
    {
        Run("play 1", "wait 4.5");
        LevelManager level = Find<LevelManager>("LevelManager");
        float timer = level.timer;
        Engine.log.Clear();
        Run("tap General PauseGame", "wait 2");
        // While paused the level timer is frozen. After Resume it keeps counting down, so it
        // becomes smaller.
        Assert.Equal(timer, level.timer);
        Assert.Contains("Admob.showInterstitial", Engine.log);
        Run("tap General Resume", "wait 1");
        Assert.True(level.timer < timer);
    }

    [Fact]
    public void BackKeyOpensTheQuitPanelWhereNoResumesAndYesQuits()
    {
        Run("play 1", "wait 5", "key escape", "wait 0.1");
        // The back key stops time and opens the quit panel. No restores a time scale of 1, and Yes
        // quits.
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("QuitPanel"));
        Run("tap General QuitGameNo");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("QuitPanel"));
        Run("tap General QuitGameYes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MainMenuGoesThroughTheLoadingScreenWithoutItsInterstitial()
    {
        Run("play 1", "wait 5");
        Engine.log.Clear();
        Run("tap General MainMenu", "wait 5");
        Assert.Equal(0, Application.loadedLevel);
        // Leaving for the main menu removes the large banner but shows no interstitial.
        Assert.Contains("Admob.removeBanner LargeBanner", Engine.log);
        Assert.DoesNotContain("Admob.showInterstitial", Engine.log);
    }

    [Fact]
    public void RestartGoesThroughTheLoadingScreenBackIntoTheLevel()
    {
        // Level 21 is completed at a score of 100. Restart then passes through scene 12 before
        // scene 13, which starts with the flag cleared and the target shown again.
        Run("play 21", "wait 5", "drive 0 0 0 100", "wait 0.1", "tap General RestartGame", "wait 0.1");
        Assert.Equal(12, Application.loadedLevel);
        Run("wait 5");
        Assert.Equal(13, Application.loadedLevel);
        Assert.False(General.levelComplete);
        Assert.Equal("TARGET : Score 100 Points", Find<LevelManager>("LevelManager").targetLabel.text);
    }

    [Fact]
    public void OptionsButtonsOpenAndCloseTheOptionsPanel()
    {
        Run("play 1", "wait 5", "tap General OptionsButton");
        Assert.NotNull(GameObject.Find("OptionsPanel"));
        Run("tap General OptionsBackButton");
        Assert.Null(GameObject.Find("OptionsPanel"));
    }

    [Fact]
    public void SavedSoundIsTheVolume()
    {
        Run("save SOUND 0.5", "play 1", "wait 5");
        // The saved SOUND value becomes the listener volume.
        Assert.Equal(0.5f, AudioListener.volume);
    }
}
