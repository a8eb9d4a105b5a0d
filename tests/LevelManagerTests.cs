/*
 * Checks LevelManager's goals. Each level number picks a target text and a goal figure. Meeting
 * the goal sets levelComplete, saves the next level's unlock key and sets an achievement flag.
 * Limited close-call levels end in game over instead, and a number with no goal sets nothing.
 */
using UnityEngine;
using Xunit;

public class LevelManagerTests : GameTest
{
    [Fact]
    public void LevelShowsItsTargetThenCompletesWhenTheGoalIsMet()
    {
        Run("play 1", "wait 5");
        LevelManager level = Find<LevelManager>("LevelManager");
        // Before the goal is met, the target shows in targetLabel2. On completion the labels swap.
        Assert.Equal("TARGET : Run for 5.00 KMs", level.targetLabel2.text);
        Assert.True(level.targetLabel2.enabled);
        Assert.False(level.targetLabel.enabled);
        Assert.Contains("Analytics.CustomEvent \"Level 1\" LevelStart=1", Engine.log);
        Run("drive 5 0 0 0", "wait 3");
        Assert.True(level.targetLabel.enabled);
        Assert.False(level.targetLabel2.enabled);
        Assert.True(General.levelComplete);
        Assert.Equal(1, PlayerPrefs.GetInt("DISTANCELV2"));
        Assert.True(LeaderboardManager.ach1);
    }

    [Fact]
    public void LevelShowsItsTargetBeforeThePlayerCarExistsAndCompletesOnceItDoes()
    {
        // The level scene is loaded directly with the level number preset and the player car
        // switched off. The target must still show without a null reference, and the goal is still
        // met once the car is back.
        LevelManager.levelNumber = 1;
        Engine.Load(13);
        GameObject player = GameObject.Find("Player");
        player.SetActive(false);
        Run("wait 0.3");
        Assert.Equal("TARGET : Run for 5.00 KMs", Find<LevelManager>("LevelManager").targetLabel.text);
        Assert.DoesNotContain(Engine.log, line => line.Contains("NullReferenceException"));
        player.SetActive(true);
        Run("drive 5 0 0 0", "wait 0.1");
        Assert.True(General.levelComplete);
    }

    /// <summary>
    /// Each row gives the level, a drive just short of its goal and a drive exactly at it, the key
    /// unlocked and the achievement number. For example, level 2 stays incomplete at 9.9 and
    /// completes at 10.
    /// </summary>
    [Theory]
    [InlineData(2, "drive 9.9 0 0 0", "drive 10 0 0 0", "DISTANCELV3", 2)]
    [InlineData(11, "drive 0 99 0 0", "drive 0 100 0 0", "SPEEDLV2", 31)]
    [InlineData(20, "drive 0 359 0 0", "drive 0 360 0 0", "LEVEL17", 40)]
    [InlineData(21, "drive 0 0 0 99", "drive 0 0 0 100", "SCORELV2", 21)]
    [InlineData(31, "drive 0 0 4 0", "drive 0 0 5 0", "OVERTAKELV2", 11)]
    public void EachSeriesMeetsItsGoalAtItsFigureAndNotBelow(int level, string below, string at, string unlock, int achievement)
    {
        Run("play " + level, "wait 5", below, "wait 0.1");
        Assert.False(General.levelComplete);
        Run(at, "wait 0.1");
        Assert.True(General.levelComplete);
        Assert.Equal(1, PlayerPrefs.GetInt(unlock));
        // The achievement flag is read by reflection, by the name "ach" plus the row's number.
        Assert.True((bool)typeof(LeaderboardManager).GetField("ach" + achievement).GetValue(null));
    }

    [Fact]
    public void LimitedCloseCallLevelEndsInGameOverWhenItsDistanceRunsOut()
    {
        // Level 38 is still running at 4.9 distance. At 5 it is over without being completed.
        Run("play 38", "wait 5", "drive 4.9 0 9 0", "wait 0.1");
        Assert.False(General.gameOver);
        Run("drive 5 0 9 0", "wait 0.1");
        Assert.True(General.gameOver);
        Assert.False(General.levelComplete);
    }

    [Fact]
    public void LevelNumberWithNoGoalSetsNothing()
    {
        // Level 41 has no goal, so even very large figures complete nothing. Only ControllerType,
        // written when the scene starts, is saved.
        Run("play 41", "wait 5", "drive 1000 1000 1000 100000", "wait 0.1");
        Assert.False(General.levelComplete || General.gameOver);
        Assert.Equal("", Find<LevelManager>("LevelManager").targetLabel.text);
        Assert.Equal(new[] { "ControllerType" }, PlayerPrefs.All.Keys);
    }
}
