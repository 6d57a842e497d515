using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static partial class Jobs
{
    /// <summary>
    /// The room: its items are shown at their saved stages and bought up with the money of the one
    /// store; the road map shows the day of the saved road; a restart shows the room as saved.
    /// </summary>
    public static bool Room()
    {
        Player.Boot().Fill(1f);
        if (!Player.RunUntilMain()) return false;
        PlayerData data = PlayerData.Instance;
        data.money.Value = 300;
        // The saved road of a player three days into the second sheet of orders.
        data.roadState.Value.Add(new PlayerData.RoomItemState { Text = "Sheet2", Stage = 2 });
        for (int i = 0; i < 4; i++)
            data.roadState.Value.Add(new PlayerData.RoomItemState { Text = "Day", Stage = 2 });
        data.roadState.Save();
        Console.WriteLine($"money {data.money.Value}; road saved: {string.Join(", ", data.roadState.Value.Select(s => s.Text + "/" + s.Stage))}");

        Room room = ShowRoom("room shown");
        foreach (int item in new[] { 1, 2, 2, 1, 1 })
            Tap(room.RoomItems[item]);
        UnityEngine.Object.FindObjectOfType<ScreenRoom>().CloseScreen();
        Engine.Step(60);

        SceneManager.LoadScene(Player.MainScene);
        Engine.Step();
        room = ShowRoom("after a restart");
        string day = UnityEngine.Object.FindObjectOfType<RoadMapUI>().DayDisplayText.text;
        return PlayerData.Instance.money.Value == 100 && day == "3"
            && room.RoomItems.Select(i => i.Level).SequenceEqual(new[] { 0, 1, 1, 0 })
            && room.RoomItems[1].Table.name.StartsWith("Table1 stage 1");
    }

    private static Room ShowRoom(string step)
    {
        UIScreens.Instance.GoToScreen(TypeScreen.START_GAME);
        UIScreens.Instance.GoToScreen(TypeScreen.ROOM_SCREEN);
        Engine.Step(60);
        Room room = RoomShower.Instance.room;
        RoadMapUI road = UnityEngine.Object.FindObjectOfType<RoadMapUI>();
        Console.WriteLine($"{step}: road map day {road.DayDisplayText.text}, wallet {UnityEngine.Object.FindObjectOfType<WidgetWallet>().MoneyConutText.text}, income x{room.GetMultiplier():0.#}");
        foreach (RoomItem item in room.RoomItems)
            Console.WriteLine($"  {item.itemType}: stage {item.Level} shows {item.Table.name.Replace("(Clone)", "")}, button {(item.UpgradeButton.isOpened ? "open" : "closed")} {item.UpgradeButton.currentButtonState}");
        return room;
    }

    /// <summary>Taps the item's button: a closed one opens, an open one buys the next stage.</summary>
    private static void Tap(RoomItem item)
    {
        UpgradeButton button = item.UpgradeButton;
        string what = button.isOpened ? "buy" : "open";
        Pointer.Click(button.isOpened ? button.OpenedButton.gameObject : button.gameObject);
        Engine.Step(30);
        Console.WriteLine($"tap {item.itemType} ({what}): stage {item.Level}, button {(button.isOpened ? "open" : "closed")} {button.currentButtonState}, money {PlayerData.Instance.money.Value}");
    }
}
