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
    public void TheSlicesGoOnThePlateTheCameraTurnsAndThePhaseCompletes() => Assert.True(Jobs.FishServing());
}
