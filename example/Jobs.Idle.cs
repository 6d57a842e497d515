using System;
using System.Collections.Generic;
using System.Linq;
using Idle;
using UnityEngine.EventSystems;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The idle game: a player back after an hour is offered the offline income; the customers pay
    /// as they come and the money flies to the wallet; an upgrade bought raises the income and fills
    /// the progress bar, whose first tier gives its present.
    /// </summary>
    public static bool Idle()
    {
        Player.Boot().Fill(1f);
        // A new session, with the customer of the last one saved: it was paid an hour ago.
        typeof(IdleModel).GetField("isFirstOnSesion", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
        var customer = new IdleModel.CutomerModel { name = "Customer", slot = "Slot0", path = "Path0", lenghtPath = 10f, directionOnPath = 1 };
        Inspector.Set(customer, "lastTimeReward", DateTimeOffset.Now.ToUnixTimeSeconds() - 3600);
        var saved = new PlayerPrefsData<List<IdleModel.CutomerModel>>();
        Inspector.Set(saved, "m_Value", new List<IdleModel.CutomerModel> { customer });
        DataManager.json.SetMy("cutomersData", saved);
        if (!Player.RunUntilMain()) return false;

        Engine.Step(3);
        var offline = UnityEngine.Object.FindObjectOfType<WidgetOfflineIncome>();
        int income = Inspector.Get<int>(offline, "_defaultMoneyCount");
        Console.WriteLine($"offline an hour: income {income} offered (capped), income x{IdleModel.Instance.modify:0.#}");
        Engine.Step(90);
        Pointer.Click(Inspector.Get<UnityEngine.UI.Button>(offline, "_agreeButton").gameObject);
        Engine.Step(400);
        Console.WriteLine($"offline income taken: money {PlayerData.Instance.money.Value}");

        Engine.Step(300);
        var customers = Inspector.Get<List<IdleModel.CutomerModel>>(IdleModel.Instance, "cutomers");
        int paid = PlayerData.Instance.money.Value - income;
        Console.WriteLine($"customers {string.Join(", ", customers.Select(c => $"{c.name} in {c.slot} at {c.distanceOnPath:0.#}/{c.lenghtPath:0.#}"))}; the customers paid {paid}, money {PlayerData.Instance.money.Value}");

        RoomItem table = RoomShower.Instance.room.RoomItems[1];
        Tap(table);
        Engine.Step(60);
        Inventory.Item present = Inspector.Get<Inventory.Item>(UnityEngine.Object.FindObjectOfType<IdleProgress>(), "_firstPresent");
        Console.WriteLine($"after the upgrade: income x{IdleModel.Instance.modify:0.#}, first present {present.ItemName} {(present.Buyed ? "given" : "not given")}");
        return income == 300 && paid > 0 && table.Level == 1 && present.Buyed;
    }
}
