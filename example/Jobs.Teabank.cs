using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The tea bank on the order table: the levels' money goes into it and fills it up; at the day's
    /// end the rewarded video pays it out three times, or, closed early, once.
    /// </summary>
    public static bool Teabank()
    {
        Player.Boot().Fill(1f);
        if (!Player.RunUntilMain()) return false;
        TeaBank bank = GameCycle.Instance.ActiveOrderTable.teaBank;
        int x3 = PayOut(bank, closesEarly: false);
        int x1 = PayOut(bank, closesEarly: true);
        return x3 == 3 * 160 && x1 == 160 && PlayerData.Instance.teaBankMoney == 0;
    }

    private static int PayOut(TeaBank bank, bool closesEarly)
    {
        foreach (int money in new[] { 40, 50, 70 })
        {
            bank.AddMoney(money);
            var shown = bank.GetComponentsInChildren<Transform>().Where(t => t != bank.transform).Select(t => t.name);
            Console.WriteLine($"+{money}: bank {PlayerData.Instance.teaBankMoney.Value}, shows {string.Join(", ", shown)}{(bank.IsFull() ? ", full" : "")}");
        }
        int before = PlayerData.Instance.money.Value;
        MaxSdk.ClosesEarly = closesEarly;
        Runtime.Instance.AfterTeabankAction();
        Engine.Step(2);
        int paid = PlayerData.Instance.money.Value - before;
        Console.WriteLine($"rewarded video {(closesEarly ? "closed early" : "watched")}: paid {paid}, money {PlayerData.Instance.money.Value}, bank {PlayerData.Instance.teaBankMoney.Value}, screen {UIScreens.Instance.CurrentScreen}");
        return paid;
    }
}
