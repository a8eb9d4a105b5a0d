using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelManagerTests : GameTest
{
    HR_PlayerHandler player;
    Text target, countdown;

    void Play(int level)
    {
        Engine.Scene(13, "Gameplay", () =>
        {
            LevelManager manager = new GameObject("LevelManager").AddComponent<LevelManager>();
            manager.targetLabel = target = new GameObject("TargetLabel").AddComponent<Text>();
            manager.targetLabel2 = countdown = new GameObject("CountdownLabel").AddComponent<Text>();
            player = new GameObject("Player").AddComponent<HR_PlayerHandler>();
        });
        LevelManager.levelNumber = level;
        Engine.Load(13);
    }

    [Fact]
    public void DistanceLevelShowsItsTargetThenCompletesAtFiveKm()
    {
        Play(1);
        Run("wait 1");
        Assert.Equal("TARGET : Run for 5.00 KMs", countdown.text);
        Assert.True(countdown.enabled);
        Assert.False(target.enabled);
        Assert.Contains("Analytics.CustomEvent \"Level 1\" LevelStart=1", Engine.log);
        player.distance = 5;
        Run("wait 3");
        Assert.True(target.enabled);
        Assert.False(countdown.enabled);
        Assert.True(General.levelComplete);
        Assert.Equal(1, PlayerPrefs.GetInt("DISTANCELV2"));
        Assert.True(LeaderboardManager.ach1);
    }
}
