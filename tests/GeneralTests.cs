using UnityEngine;
using Xunit;

public class GeneralTests : GameTest
{
    [Fact]
    public void PauseStopsTheGameWithAnAdAndResumeLetsItRun()
    {
        Run("play 1", "wait 4.5");
        LevelManager level = Find<LevelManager>("LevelManager");
        float timer = level.timer;
        Engine.log.Clear();
        Run("tap General PauseGame", "wait 2");
        Assert.Equal(timer, level.timer);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Admob.showInterstitial", Engine.log);
        Run("tap General Resume", "wait 1");
        Assert.True(level.timer < timer);
    }

    [Fact]
    public void RestartGoesThroughTheLoadingScreenBackIntoTheLevel()
    {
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
}
