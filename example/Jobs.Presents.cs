using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Jobs
{
    /// <summary>The data half of a present: its item joins the inventory, is saved, and is read back after a reload.</summary>
    public static bool Presents()
    {
        Player.Boot().Fill(1f);
        if (!Player.RunUntilMain()) return false;
        PrintInventory("first play, the starter pack");

        Inventory.Item present = Database.Instance.GetItemByName("GoldenKnife");
        Console.WriteLine($"present opened: {present.ItemName} ({present.presentType})");
        present.Buyed = true;
        PrintInventory("after the present");
        Console.WriteLine($"saved: {PlayerPrefs.GetString(nameof(PlayerData.inventory))}");

        SceneManager.LoadScene(Player.MainScene);
        Engine.Step();
        PrintInventory("after reloading \"Main\"");
        return Database.Instance.GetInventoryItems<Inventory.Knife>().Contains(present);
    }

    private static void PrintInventory(string when)
    {
        var owned = Database.Instance.Items.Where(x => x.Buyed).Select(x => $"{x.GetType().Name} {x.ItemName}");
        Console.WriteLine($"inventory, {when}: {string.Join(", ", owned)}");
    }
}
