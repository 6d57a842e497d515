/*
 * Checks the fish phases. The cleaning, cutting and serving jobs are judged by their success
 * flags. The slice tests start at fish cleaning, play on to FishSlicePhaseData, and then tune
 * values through Inspector or drive the mouse. They cover a slice's launch force, how the knife's
 * position follows its velocity, and an obstacle landing over the knife.
 */
using UnityEngine;
using Xunit;

public class FishTests
{
    [Fact]
    public void TapsCleanTheFishLayerByLayerAndThePhaseCompletesInTheCycle() => Assert.True(Jobs.FishCleaning());

    [Fact]
    public void ADragSteersTheKnifeToAnotherSliceThanAClickTheObstacleCountsAgainstAndTheFinishCompletesThePhase()
    {
        string drag = Jobs.FishCut(-5f);
        // FishCut takes a drag offset and returns a result text: a drag of -5 ends with result 4,
        // and a plain click at offset 0 must give a different text.
        Assert.EndsWith("result 4", drag);
        Assert.NotEqual(Jobs.FishCut(0f), drag);
    }

    [Fact]
    public void ASliceIsLaunchedWithTheMeanForceOfItselfAndTheNextSlice()
    {
        Jobs.StartLevelWith<FishCleaningPhaseData>();
        Assert.NotNull(Jobs.PlayUntil<FishSlicePhaseData>());
        var phase = Object.FindObjectOfType<FishSlicePhase>();
        // The third slice is set to push three times as hard as the others.
        Inspector.Set(phase.Level.Slices[2], "trainForce", 3f);
        Engine.StepUntil(() => phase.Level.Slices[1].Grabber != null, 900);
        Engine.Step(15);
        // The second slice's grabber flies up by the mean force, 2, times the eye's height over the knife's top, 20 / 40.
        Assert.Equal(phase.SlicePlayer.transform.position.y + 1f, phase.Level.Slices[1].Grabber.transform.position.y, 3);
    }

    [Fact]
    public void TheKnifeDivesAtItsVelocityPerSecond()
    {
        Jobs.StartLevelWith<FishCleaningPhaseData>();
        Assert.NotNull(Jobs.PlayUntil<FishSlicePhaseData>());
        var player = Object.FindObjectOfType<FishSlicePhase>().SlicePlayer;
        Engine.StepUntil(() => player.CurrentSlice != null, 900);
        Input.SetMouse(new Vector3(100f, 100f, 0f), true);
        Engine.Step();
        Input.SetMouse(new Vector3(100f, 100f, 0f), false);
        // The dive is summed frame by frame as Velocity.z times that frame's deltaTime, and the
        // knife's own z travel must match the sum to three decimals.
        float start = player.KnifeRoot.position.z, dived = 0f;
        for (int i = 0; i < 60; i++)
        {
            Engine.Step();
            dived += player.Velocity.z * Time.deltaTime;
        }
        // A dive of more than 10 units in 60 frames shows the knife really moved.
        Assert.True(dived > 10f);
        Assert.Equal(dived, player.KnifeRoot.position.z - start, 3);
    }

    [Fact]
    public void AnObstacleThatJumpsAnInfluenceOverTheKnifeIsKilledOnIt()
    {
        Jobs.StartLevelWith<FishCleaningPhaseData>();
        Assert.NotNull(Jobs.PlayUntil<FishSlicePhaseData>());
        var phase = Object.FindObjectOfType<FishSlicePhase>();
        var obstacle = phase.Level.GetComponentInChildren<SliceObstacle>();
        // Its marks set higher: it jumps to 6 over the knife (its influence is 4) and has passed only at 10 over it.
        Inspector.Get<Transform>(obstacle, "_minY").position += Vector3.up * 11f;
        foreach (var mark in new[] { "_minZ", "_maxZ" })
            Inspector.Get<Transform>(obstacle, mark).position += Vector3.up * 5f;
        // After 120 frames the obstacle rides on the downward knife and is not counted as passed.
        Engine.Step(120);
        Assert.Same(phase.SlicePlayer.DownwardsKnife, obstacle.transform.parent);
        Assert.Equal(0, phase.SlicePlayer.ObstaclesManager.PassedCount);
    }

    [Fact]
    public void TheSlicesGoOnThePlateTheCameraTurnsAndThePhaseCompletes() => Assert.True(Jobs.FishServing());
}
