using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static partial class Jobs
{
    /// <summary>
    /// A present: the game gives it (its kind joins the saved presents) and the chest opens on the
    /// present screen; the player taps open, its item joins the inventory, the knife popup is
    /// closed and the progress screen shows the mechanic progress toward the next stage's item. The
    /// item is saved and read back after a reload.
    /// </summary>
    public static bool Presents()
    {
        Player.Boot().Fill(1f);
        if (!Player.RunUntilMain()) return false;
        PrintInventory("first play, the starter pack");

        // The game's caller gives the present: its kind joins the saved presents, then the chest.
        Inventory.Item present = Database.Instance.GetItemByName("GoldenKnife");
        Chest.Instance.JustAddPresentToPlayerData(present);
        Chest.Instance.GivePresent(present);
        Engine.Step(60);
        Console.WriteLine($"chest opened on {UIScreens.Instance.CurrentScreen}: {present.ItemName} ({present.presentType}), skins previewed {string.Join(", ", MatResources.Instance.Previews.Select(x => x.ItemName))}");
        var screen = UnityEngine.Object.FindObjectOfType<ScreenPresent>();
        Pointer.Click(Inspector.Get<CustomButton>(screen, "openPresentButton").gameObject);
        Engine.StepUntil(() => UnityEngine.Object.FindObjectOfType<PopupKnife>() != null, 600);
        Console.WriteLine($"present opened: {Inspector.Get<TMPro.TextMeshProUGUI>(screen, "_presentTypeTitle").text}");
        PrintInventory("after the present");
        Pointer.Click(Inspector.Get<UnityEngine.UI.Button>(UnityEngine.Object.FindObjectOfType<PopupKnife>(), "closeButton").gameObject);
        var progress = UnityEngine.Object.FindObjectOfType<WidgetMechanicProgress>();
        var fill = Inspector.Get<UnityEngine.UI.Image>(progress, "fillImage");
        Engine.Step(300);
        var stage = MechanicManager.instance.MechanicProgress.GetMechanicData().currentStage.item;
        Console.WriteLine($"popup closed: screen {UIScreens.Instance.CurrentScreen}, mechanic progress toward {stage} {Inspector.Get<TMPro.TMP_Text>(progress, "persentsText").text}");
        Console.WriteLine($"saved: {PlayerPrefs.GetString(nameof(PlayerData.inventory))}; {PlayerPrefs.GetString(DataKeysJSON.MECHANIC_DATA)}");

        SceneManager.LoadScene(Player.MainScene);
        Engine.Step();
        PrintInventory("after reloading \"Main\"");
        return Database.Instance.GetInventoryItems<Inventory.Knife>().Contains(present) && stage == "MintLeaf" && fill.fillAmount == 0.25f;
    }

    private static void PrintInventory(string when)
    {
        var owned = Database.Instance.Items.Where(x => x.Buyed).Select(x => $"{x.GetType().Name} {x.ItemName}");
        Console.WriteLine($"inventory, {when}: {string.Join(", ", owned)}");
    }
}
