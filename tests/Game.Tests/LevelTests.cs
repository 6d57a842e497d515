using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelJobPlaysEachLevelsPhasesAndMovesOnToTheNext() => Assert.True(Jobs.Level());

    [Fact]
    public void TeabankJobFillsTheBankAndPaysItOutThreeTimesOrOnce() => Assert.True(Jobs.Teabank());
}
