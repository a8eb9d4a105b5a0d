/*
 * Checks that level 1's car reads its CAR1-prefixed saved values. Part indices choose which
 * numbered child objects are active, paint chooses the body material, and upgrade levels set top
 * speed, steering and braking. With nothing saved, only rim 0 shows and the car keeps its own
 * values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CarScriptTests : GameTest
{
    [Fact]
    public void CarShowsItsSavedPartsPaintAndUpgrades()
    {
        Run("save CAR1SPOILER 3", "save CAR1HOOD 4", "save CAR1NEON 2", "save CAR1RIM 5", "save CAR1PAINT 1",
            "save CAR1SPEEDLEVEL 3", "save CAR1HANDLINGLEVEL 5", "save CAR1BRAKELEVEL 9", "play 1", "wait 5");
        Assert.Equal(new[] { "Spoiler3", "Hood4", "Neon2", "RimFL5", "RimFR5", "RimRL5", "RimRR5" }, ShownParts());
        Assert.Equal("Blue", Find<MeshRenderer>("Body").material.name);
        RCC_CarControllerV3 car = Find<RCC_CarControllerV3>("Player");
        // Saved levels 3, 5 and 9 give 236, 20 and 3000, against the unsaved 200, 10 and 2000.
        Assert.Equal((236f, 20f, 3000f), (car.maxspeed, car.highspeedsteerAngle, car.brake));
    }

    [Fact]
    public void UnsavedPartsAreHiddenButForRimZeroAndTheCarKeepsItsOwnValues()
    {
        Run("play 1", "wait 5");
        Assert.Equal(new[] { "RimFL0", "RimFR0", "RimRL0", "RimRR0" }, ShownParts());
        Assert.Equal("Factory", Find<MeshRenderer>("Body").material.name);
        RCC_CarControllerV3 car = Find<RCC_CarControllerV3>("Player");
        Assert.Equal((200f, 10f, 2000f), (car.maxspeed, car.highspeedsteerAngle, car.brake));
    }

    /// <summary>
    /// Counts as a part any active object whose name ends in a digit, so this depends on how the
    /// parts are named.
    /// </summary>
    static IEnumerable<string> ShownParts() =>
        Engine.Objects.Where(o => o.activeInHierarchy && char.IsDigit(o.name[^1])).Select(o => o.name);
}
