using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The tea bank on the order table: the job adds money to it and fills it up; at the day's end
    /// the rewarded video pays it out three times, or, closed early, once. The day-end popup: x3
    /// through the rewarded video, skip leaves the bank as it is; each closing rolls the day on.
    /// </summary>
    public static bool Teabank()
    {
        Player.Boot().Fill(1f);
        if (!Player.RunUntilMain()) return false;
        TeaBank bank = GameCycle.Instance.ActiveOrderTable.teaBank;
        int x3 = PayOut(bank, closesEarly: false);
        int x1 = PayOut(bank, closesEarly: true);
        int day = PlayerData.Instance.DaysPlayed;
        int popupX3 = PayOut(bank, false, "X3");
        int popupSkip = PayOut(bank, false, "Skip");
        return x3 == 3 * 160 && x1 == 160 && popupX3 == 3 * 160 && popupSkip == 0 && PlayerData.Instance.teaBankMoney == 160
            && PlayerData.Instance.DaysPlayed == day + 2;
    }

    private static int PayOut(TeaBank bank, bool closesEarly, string popupButton = null)
    {
        foreach (int money in new[] { 40, 50, 70 })
        {
            bank.AddMoney(money);
            var shown = bank.GetComponentsInChildren<Transform>().Where(t => t != bank.transform).Select(t => t.name);
            Console.WriteLine($"+{money}: bank {PlayerData.Instance.teaBankMoney.Value}, shows {string.Join(", ", shown)}{(bank.IsFull() ? ", full" : "")}");
        }
        int before = PlayerData.Instance.money.Value;
        MaxSdk.ClosesEarly = closesEarly;
        if (popupButton == null)
        {
            Runtime.Instance.AfterTeabankAction();
            Engine.Step(2);
        }
        else
        {
            UIScreens.Instance.GoToScreen(TypeScreen.TEABANK_SCREEN);
            Engine.Step(300);
            var popup = UnityEngine.Object.FindObjectOfType<ScreenTeabankPopup>(true);
            Console.WriteLine($"day-end popup: {Inspector.Get<TMPro.TMP_Text>(popup, "dayText").text}, {popupButton} pressed");
            UnityEngine.EventSystems.Pointer.Click(Inspector.Get<Component>(popup, popupButton == "X3" ? "x3Button" : "skipButton").gameObject);
            Engine.Step(300);
            Console.WriteLine($"popup {(popup.gameObject.activeSelf ? "open" : "closed")}, day {PlayerData.Instance.DaysPlayed}");
        }
        int paid = PlayerData.Instance.money.Value - before;
        Console.WriteLine($"{popupButton ?? (closesEarly ? "rewarded video closed early" : "rewarded video watched")}: paid {paid}, money {PlayerData.Instance.money.Value}, bank {PlayerData.Instance.teaBankMoney.Value}, screen {UIScreens.Instance.CurrentScreen}");
        return paid;
    }
}
