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
        Assert.EndsWith("result 4", drag);
        Assert.NotEqual(Jobs.FishCut(0f), drag);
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
        float start = player.KnifeRoot.position.z, dived = 0f;
        for (int i = 0; i < 60; i++)
        {
            Engine.Step();
            dived += player.Velocity.z * Time.deltaTime;
        }
        Assert.True(dived > 10f);
        Assert.Equal(dived, player.KnifeRoot.position.z - start, 3);
    }

    [Fact]
    public void TheSlicesGoOnThePlateTheCameraTurnsAndThePhaseCompletes() => Assert.True(Jobs.FishServing());
}
