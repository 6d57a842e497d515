/*
 * Checks the idle side: the idle job, customers loaded from a saved list, and the room's progress
 * widget during upgrades. RoomShown opens the room screen and returns its second item for
 * upgrading.
 */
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
        // Stored before the main scene runs, so the model loads this list at start.
        DataManager.json.SetMy("cutomersData", saved);
        Assert.True(Player.RunUntilMain());
        Engine.Step(2);
        var customers = Inspector.Get<List<IdleModel.CutomerModel>>(IdleModel.Instance, "cutomers");
        // The customer at 9.5 of its 10-unit path finishes within two frames: two customers then
        // stand at distance 0 and the total reward is 4.
        Assert.Equal(2, customers.Count);
        Assert.All(customers, c => Assert.Equal(0f, c.distanceOnPath));
        Assert.Equal(4f, IdleModel.Instance.totalReward);
    }

    private static RoomItem RoomShown()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        UIScreens.Instance.GoToScreen(TypeScreen.ROOM_SCREEN, true);
        Engine.Step(60);
        return RoomShower.Instance.room.RoomItems[1];
    }

    [Fact]
    public void AnUpgradeFillsTheBarOnFromWhereItStands()
    {
        RoomItem table = RoomShown();
        table.UpgradeItem();
        Engine.Step(60);
        var fill = Inspector.Get<UnityEngine.UI.Image>(Object.FindObjectOfType<WidgetIdleProgress>(), "_progressFill");
        Assert.Equal(0.5f, fill.rectTransform.anchorMax.x);
        table.UpgradeItem();
        Engine.Step(2);
        // Two frames after the second upgrade the bar is already past 0.5, so it fills on from
        // where it stood instead of from empty.
        Assert.True(fill.rectTransform.anchorMax.x > 0.5f);
    }

    [Fact]
    public void DiamondsCutOffByAHideGoBackToThePoolAndTheNextUpgradeSpawnsThem()
    {
        RoomItem table = RoomShown();
        var widget = Object.FindObjectOfType<WidgetIdleProgress>();
        table.UpgradeItem();
        // Hiding right after an upgrade cuts its particles off; the next upgrade must show exactly
        // one, gone two frames later.
        widget.Hide(true);
        Engine.Step();
        widget.Show(true);
        table.UpgradeItem();
        Assert.Single(widget.GetComponentsInChildren<MoneyParticlePart>());
        Engine.Step(2);
        Assert.Empty(widget.GetComponentsInChildren<MoneyParticlePart>());
    }
}
