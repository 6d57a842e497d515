/*
 * Plays the plate-switch phase through hold presses and its next button. It checks which plate is
 * current, where that plate sits, and when the level cycle leaves the phase. The second test
 * drives the hold hint on the screen directly and reads its private canvas group.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PlateSwitchTests
{
    [Fact]
    public void ATapSwitchesPlatesAShortHoldComesBackAndAFullHoldStopsForNext()
    {
        var data = Jobs.StartLevelWith<PlateSwitchPhaseData>();
        Engine.Step();
        var phase = Object.FindObjectOfType<PlateSwitchPhase>();
        Plate white = phase.CurrentPlate;
        Vector3 shelf = white.transform.position;
        var next = InputController.Instance.PlateSwitch.NextButton.gameObject;

        // A 30-frame hold moves the current plate off the shelf without switching it, and 60 idle
        // frames bring it back.
        Jobs.PlateSwitchPress(30);
        Assert.Same(white, phase.CurrentPlate);
        Assert.NotEqual(shelf, white.transform.position);
        Engine.Step(60);
        Assert.Equal(shelf, white.transform.position);
        // Clicking next before any full hold must leave the cycle on this phase.
        Pointer.Click(next);
        Engine.Step(5);
        Assert.Same(data, GameCycle.Instance.CurrentGamePhase);

        // Two short taps switch twice, and the plate reached shows its reward sparkles.
        Jobs.PlateSwitchPress(2);
        Jobs.PlateSwitchPress(2);
        Plate gold = phase.CurrentPlate;
        Assert.NotSame(white, gold);
        Assert.True(gold.transform.Find("RewardEffect/Sparkles").gameObject.activeSelf);
        // A 90-frame hold stops the plate, and only then does next move the cycle on, handing that
        // plate to the stash at the origin.
        Jobs.PlateSwitchPress(90);
        Assert.True(gold.IsStopped);
        Pointer.Click(next);
        Assert.True(Jobs.CycleMovesOn(data));
        Assert.Same(gold, GameStash.Plate);
        Assert.Equal(Vector3.zero, gold.transform.position);
    }

    [Fact]
    public void TheHoldHintStoppedAsItFadesInFadesOut()
    {
        Jobs.StartLevelWith<PlateSwitchPhaseData>();
        Engine.Step();
        ScreenPlateSwitch screen = InputController.Instance.PlateSwitch;
        screen.ShowHoldToPlayTutorial(Vector3.zero, Vector3.one * 100f);
        Engine.Step(10);
        // Stopped 10 frames into its fade-in, the hint must still end fully transparent.
        screen.StopHoldTutorial();
        Engine.Step(120);
        Assert.Equal(0f, Inspector.Get<CanvasGroup>(screen, "_holdTutorial").alpha);
    }
}
