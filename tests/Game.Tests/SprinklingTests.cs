/*
 * Plays a named rolling level up to the sprinkling phase and sprinkles each roll by holding and
 * releasing the mouse over its roll position. Sprinkle asserts that the spice shows and time runs
 * faster while the button is held. After the release, it asserts that the spice is back at its
 * place.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SprinklingTests
{
    private static void Sprinkle(SlicedSpicesPlace place)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(place.rollPos.position);
        Input.SetMouse(screen, true);
        Engine.Step(20);
        Assert.True(place.sliceSpice.activeSelf);
        // Time runs faster only while the mouse is held; after the release the multiplier must
        // return to 1.
        Assert.True(Timer.Instance.TimeMulti > 1f);
        Input.SetMouse(screen, false);
        Engine.Step(30);
        Assert.True(place.localSpicesPlace.position == place.sliceSpice.transform.position);
    }

    [Fact]
    public void EachRollTakesItsOwnSpiceAndThePhaseCompletesOnceEverySpiceIsBack()
    {
        Jobs.StartLevelWith<RollingPhaseData>(name: "Spiced roll");
        var data = Jobs.PlayUntil<SprinklingPhaseData>();
        Engine.Step();
        var places = Object.FindObjectsOfType<SlicedSpicesPlace>();
        // Each place has its own spice object, so sprinkling one roll cannot move the other roll's
        // spice.
        Assert.NotSame(places[0].sliceSpice, places[1].sliceSpice);

        Sprinkle(places[0]);
        Assert.Equal(1f, Timer.Instance.TimeMulti, 2);
        // One roll done is not enough: the phase stays current until the second spice is back.
        Assert.Same(data, GameCycle.Instance.CurrentGamePhase);
        Sprinkle(places[1]);
        Assert.True(Engine.StepUntil(() => GameCycle.Instance.CurrentGamePhase != data, 60));
        Engine.Step(60);
        Assert.Equal(1f, Timer.Instance.TimeMulti, 2);
        // Each plated roll keeps a sprinkle position, and a sprinkle clone must exist in the
        // scene.
        Assert.All(GameStash.RollsOnPlate, roll => Assert.NotNull(roll.GetComponent<Roll>().slicedSpicesParticlePos));
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "Sprinkle(Clone)");
        Assert.Empty(Engine.Exceptions);
    }
}
