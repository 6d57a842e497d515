using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelJobPlaysEachLevelsPhasesAndMovesOnToTheNext() => Assert.True(Jobs.Level());

    [Fact]
    public void TeabankJobFillsTheBankAndPaysItOutThreeTimesOrOnceAlsoFromTheDayEndPopup() => Assert.True(Jobs.Teabank());
}

public class OrderTests
{
    [Fact]
    public void OrderJobRatesTheDishAndTheCustomerLeavesForTheNext() => Assert.True(Jobs.Order());
}
