using Xunit;

public class FishTests
{
    [Fact]
    public void TapsCleanTheFishLayerByLayerAndThePhaseCompletesInTheCycle() => Assert.True(Jobs.FishCleaning());

    [Fact]
    public void ADragSteersTheKnifeToAnotherSliceThanAClickAndTheFinishCompletesThePhase()
    {
        string drag = Jobs.FishCut(-5f);
        Assert.NotNull(drag);
        Assert.NotEqual(Jobs.FishCut(0f), drag);
    }

    [Fact]
    public void TheSlicesGoOnThePlateTheCameraTurnsAndThePhaseCompletes() => Assert.True(Jobs.FishServing());
}
