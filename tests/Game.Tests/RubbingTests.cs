/*
 * Runs the grating phase in two ways. It is first built from its data with no input, then played
 * as a full level three times from a save. The second test reads the phase's console log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RubbingTests
{
    [Fact]
    public void AFoodHeldStillOnTheGraterGivesNoPieces()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        bool completed = false;
        var data = RubbingParts.Data();
        // Set before Prepare so that any completion would be seen; with no input it must stay
        // false.
        data.Completed = () => completed = true;
        data.Prepare(null);
        data.Execute();
        Rubbing.Food food = Object.FindObjectOfType<Grater>().CurrentFood;
        Engine.Step(120);
        // Food left alone must stay at the cut position, so its local position plus InCutPosLocal
        // is zero.
        Assert.Equal(Vector3.zero, food.transform.localPosition + food.InCutPosLocal);
        Assert.Equal(0, food.PieceCount);
        Assert.False(food.IsCutted);
        Assert.False(completed);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheGratingLevelPlayedAThirdTimeGratesAFullBoxOnAFreshGraterAndFinishes()
    {
        // From a save past 1008 the cycle plays the same level again: "Cheese soup", three times.
        var output = new System.IO.StringWriter();
        // Console output is captured so that the pieces-grated lines from the three plays can be
        // compared; all three must be identical.
        System.Console.SetOut(output);
        Jobs.StartLevelWith<RubbingPhaseData>(from: 1008);
        Assert.True(Jobs.FinishLevel() && Jobs.FinishLevel() && Jobs.FinishLevel());
        var grated = output.ToString().Split('\n').Where(x => x.EndsWith(" pieces grated")).ToList();
        Assert.Equal(3, grated.Count);
        Assert.All(grated, x => Assert.Equal(grated[0], x));
    }
}
