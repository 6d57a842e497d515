using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelJobPlaysEachLevelsPhasesAndMovesOnToTheNext() => Assert.True(Jobs.Level());

    [Fact]
    public void RollingOverTheMatchaFeedsTheCustomerBadMorselsAndGivesFewerStars()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        bool completed = false;
        var phase = RollingParts.Launch(() => completed = true);
        for (float z = 2.5f; z > -20f && !completed; z -= 0.25f)
        {
            phase.PlayerRoll.transform.position = new Vector3(0f, 0.3f, z);
            Engine.Step();
        }
        Assert.True(completed && CustomerController.Instance.badMorsWeight > 0f);
        Assert.Equal(2f, LevelController.Instance.CurrentLevel.GetResultStars());
    }

    [Fact]
    public void TeabankJobFillsTheBankAndPaysItOutThreeTimesOrOnceAlsoFromTheDayEndPopup() => Assert.True(Jobs.Teabank());
}

public class OrderTests
{
    [Fact]
    public void OrderJobRatesTheDishAndTheCustomerLeavesForTheNext() => Assert.True(Jobs.Order());
}
