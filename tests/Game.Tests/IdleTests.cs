using System.Collections.Generic;
using Idle;
using UnityEngine;
using Xunit;

public class IdleTests
{
    [Fact]
    public void IdleJobOffersTheOfflineIncomeCollectsAndUpgrades() => Assert.True(Jobs.Idle());

    [Fact]
    public void ACustomerAtThePathsEndPaysLeavesAndANewOneTakesItsSlot()
    {
        Player.Boot().Fill(1f);
        var saved = new PlayerPrefsData<List<IdleModel.CutomerModel>>();
        Inspector.Set(saved, "m_Value", new List<IdleModel.CutomerModel> { new IdleModel.CutomerModel { name = "Customer", slot = "Slot0", path = "Path0", lenghtPath = 10f, distanceOnPath = 9.5f } });
        DataManager.json.SetMy("cutomersData", saved);
        Assert.True(Player.RunUntilMain());
        Engine.Step(2);
        var customers = Inspector.Get<List<IdleModel.CutomerModel>>(IdleModel.Instance, "cutomers");
        Assert.Equal(2, customers.Count);
        Assert.All(customers, c => Assert.Equal(0f, c.distanceOnPath));
        Assert.Equal(4f, IdleModel.Instance.totalReward);
    }
}
