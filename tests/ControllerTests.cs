/*
 * Checks the controller options. In gameplay, each option saves ControllerType and AutoRace, sets
 * the Gas button's state, and makes the car read the type again. In the main menu, an option only
 * saves its values.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControllerTests : GameTest
{
    [Theory]
    [InlineData("Keypad", 1, 1, false, true)]
    [InlineData("Accelerometer", 1, 0, true, false)]
    [InlineData("Buttons", 0, 2, true, false)]
    public void EachOptionSavesItsTypeSetsTheGasButtonAndTellsTheCar(string option, int type, int autoRace, bool gasShown, bool gasHeld)
    {
        Run("play 1", "wait 5");
        Assert.True(PlayerPrefs.HasKey("ControllerType"));
        // Tapping Keypad first puts every row in the same starting state, and clearing the log
        // leaves only the chosen option's effects.
        Run("tap Keypad OnClick");
        Engine.log.Clear();
        Run($"tap {option} OnClick");
        Assert.Equal((type, autoRace), (PlayerPrefs.GetInt("ControllerType"), PlayerPrefs.GetInt("AutoRace")));
        Assert.Equal((gasShown, gasShown ? 1f : 0f, gasHeld), (Find<Button>("Gas").interactable, Find<Image>("Gas").color.a, Find<RCC_UIController>("Gas").pressing));
        // The car logs the new type exactly three times after one tap.
        Assert.Equal(3, Count("RCC_CarControllerV3.GetControllerType: ControllerType " + type));
    }

    [Fact]
    public void InTheMainMenuAnOptionOnlySavesItsValues()
    {
        // The main menu has no car, so the tap saves AutoRace without any exception or controller
        // read.
        Run("wait 0.1", "tap Keypad OnClick");
        Assert.Equal(1, PlayerPrefs.GetInt("AutoRace"));
        Assert.DoesNotContain(Engine.log, line => line.Contains("Exception") || line.Contains("GetControllerType"));
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(2, false)]
    public void BrakeButtonIsUsableOnlyWithAutoRace(int autoRace, bool usable)
    {
        Run($"save AutoRace {autoRace}", "play 1", "wait 5");
        // Only AutoRace 1 leaves the Brake button visible, interactable and enabled.
        Assert.Equal((usable, usable ? 1f : 0f, usable), (Find<Button>("Brake").interactable, Find<Image>("Brake").color.a, Find<RCC_UIController>("Brake").enabled));
    }
}
