/*
 * Boots to the room screen with a set amount of money, then drives the offline-income widget and
 * an upgrade button. Private buttons are clicked after being found by field name.
 * MaxSdk.ClosesEarly decides whether the next ad counts as watched. Money is checked in three
 * places: player data, the saved JSON and the wallet text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class RoomTests
{
    [Fact]
    public void RoomJobShowsTheRoomAsSavedAndTheRoadMapsDay()
    {
        Assert.True(Jobs.Room());
    }

    private static void Boot(int money)
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        PlayerData.Instance.money.Value = money;
        // Sixty frames let the room screen finish showing before a test clicks into it.
        UIScreens.Instance.GoToScreen(TypeScreen.ROOM_SCREEN, true);
        Engine.Step(60);
    }

    private static void Press(Component widget, string button) => Pointer.Click(Inspector.Get<Button>(widget, button).gameObject);

    /// <summary>
    /// Start 50, income 400: agree pays 50 + 400 = 450; a watched reward ad pays 550, so the boost
    /// adds 100 more; an ad closed early pays nothing, and money stays 50.
    /// </summary>
    [Theory]
    [InlineData("_agreeButton", false, 450)]
    [InlineData("_rewardButton", false, 550)]
    [InlineData("_rewardButton", true, 50)]
    public void OfflineIncomeGoesToTheOneMoneyStoreAndTheBoostOnlyForAWatchedAd(string button, bool adClosedEarly, int money)
    {
        Boot(50);
        var widget = UIScreens.Instance.GetElement<WidgetOfflineIncome>();
        widget.UpdateMoneyCount(400);
        widget.Show(false);
        Engine.Step(90);
        // Set before the press, so the ad the reward button opens ends as closed early or as
        // watched.
        MaxSdk.ClosesEarly = adClosedEarly;
        Press(widget, button);
        Engine.Step(400);
        Assert.Equal(money, PlayerData.Instance.money.Value);
        Assert.Equal(money, DataManager.json.GetMy<PlayerPrefsData<int>>("money").Value);
        Assert.Equal(money.ToString(), Object.FindObjectOfType<WidgetWallet>().MoneyConutText.text);
    }

    [Fact]
    public void OfflineIncomeIsPaidOnceWhenAgreeIsPressedAgainAfterThePayout()
    {
        Boot(50);
        var widget = UIScreens.Instance.GetElement<WidgetOfflineIncome>();
        widget.UpdateMoneyCount(400);
        widget.Show(false);
        Engine.Step(90);
        Press(widget, "_agreeButton");
        Engine.Step(400);
        // A second agree after the payout must not pay again, so money stays 50 + 400 = 450.
        Press(widget, "_agreeButton");
        Engine.Step(400);
        Assert.Equal(450, PlayerData.Instance.money.Value);
    }

    [Fact]
    public void ARewardStageIsHadOnlyForAWatchedAdAndCostsNoMoney()
    {
        Boot(1000);
        // Two upgrades bring the third room item to level 2, where the button must offer a reward
        // stage and hide its money price.
        RoomItem table = RoomShower.Instance.room.RoomItems[2];
        for (int stage = 0; stage < 2; stage++)
            table.UpgradeItem();
        Pointer.Click(table.UpgradeButton.gameObject);
        Assert.Equal(UpgradeButton.ButtonState.Reward, table.UpgradeButton.currentButtonState);
        Assert.True(Inspector.Get<RectTransform>(table.UpgradeButton, "rewardInfo").gameObject.activeSelf);
        Assert.False(Inspector.Get<RectTransform>(table.UpgradeButton, "moneyInfo").gameObject.activeSelf);
        // An ad closed early leaves the level at 2; a watched one raises it to 3, and money stays
        // at 1000.
        MaxSdk.ClosesEarly = true;
        Pointer.Click(table.UpgradeButton.OpenedButton.gameObject);
        Assert.Equal(2, table.Level);
        MaxSdk.ClosesEarly = false;
        Pointer.Click(table.UpgradeButton.OpenedButton.gameObject);
        Assert.Equal(3, table.Level);
        Assert.Equal(1000, PlayerData.Instance.money.Value);
        // Once that stage is bought, the button's visual is hidden.
        Assert.False(table.UpgradeButton.VisionTransform.gameObject.activeSelf);
    }
}
