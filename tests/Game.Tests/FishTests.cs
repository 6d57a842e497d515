using Xunit;

public class FishTests
{
    [Fact]
    public void TapsCleanTheFishLayerByLayerAndThePhaseCompletesInTheCycle() => Assert.True(Jobs.FishCleaning());

    [Fact]
    public void DragsCutTheSlicesAnObstaclePassesAndTheFinishCompletesThePhase() => Assert.True(Jobs.FishSlicing());

    [Fact]
    public void TheSlicesGoOnThePlateTheCameraTurnsAndThePhaseCompletes() => Assert.True(Jobs.FishServing());
}
