using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static partial class Jobs
{
    /// <summary>Screen navigation: UIScreens.GoToScreen shows one screen and hides the others; the screens' buttons lead on.</summary>
    public static bool Screens()
    {
        Player.Boot().Fill(1f);
        if (!Player.RunUntilMain()) return false;
        Engine.Step();
        UIScreens ui = UIScreens.Instance;
        bool ok = true;
        void Expect(string step, params string[] shown)
        {
            Engine.Step(45);
            string[] now = ShownScreens(ui);
            Console.WriteLine($"{step}: {ui.CurrentScreen} shows [{string.Join(", ", now)}]");
            ok &= now.SequenceEqual(shown);
        }
        void Tap(Component screen, string button) => Pointer.Click(Inspector.Get<Component>(screen, button).gameObject);

        foreach (var (type, screen) in new[] { (TypeScreen.POUR_HUD, "ScreenPour"), (TypeScreen.FISH_CLEANING, "ScreenFishCleaning"), (TypeScreen.GAME_HUD, "ScreenGameplay"), (TypeScreen.FAIL_GAME, "ScreenFailGame") })
        {
            ui.GoToScreen(type);
            Expect($"GoToScreen({type})", screen);
        }
        var fail = UnityEngine.Object.FindObjectOfType<ScreenFailGame>();
        Tap(fail, "restartButton");
        Expect("fail screen: restart", "ScreenGameplay");

        ui.GoToScreen(TypeScreen.INVENTORY_SCREEN);
        Expect("GoToScreen(INVENTORY_SCREEN)", "ScreenInventory");
        var inventory = UnityEngine.Object.FindObjectOfType<ScreenInventory>();
        var tabs = Inspector.Get<System.Collections.Generic.List<ScreenInventory.InventoryTab>>(inventory, "InventoryTabs");
        Pointer.Click(tabs[1].button.gameObject);
        Console.WriteLine($"inventory: tab {tabs[1].content.name} tapped, shown tabs [{string.Join(", ", tabs.Where(t => t.content.activeSelf).Select(t => t.content.name))}]");
        ok &= !tabs[0].content.activeSelf && tabs[1].content.activeSelf;
        Tap(inventory, "backButton");
        Expect("inventory: back", "ScreenGameplay");

        Tap(UnityEngine.Object.FindObjectOfType<ScreenGameplay>(), "_pauseButton");
        Expect("gameplay: pause", "BlackScreen");
        ui.GoToScreen(TypeScreen.BONUS_GAME_HUD);
        Expect("GoToScreen(BONUS_GAME_HUD)", "ScreenBonusGameplay");
        Tap(UnityEngine.Object.FindObjectOfType<ScreenBonusGameplay>(), "homeButton");
        Expect("bonus: home", "ScreenStartSlice");

        ui.GoToScreen(TypeScreen.GAME_HUD);
        Expect("GoToScreen(GAME_HUD)", "ScreenGameplay");
        Tap(UnityEngine.Object.FindObjectOfType<ScreenGameplay>(), "homeButton");
        string home = SceneManager.GetActiveScene().name;
        bool back = Player.RunUntilMain();
        Console.WriteLine($"gameplay: home loads \"{home}\", then \"{SceneManager.GetActiveScene().name}\" again");
        return ok && home == Player.BootScene && back;
    }

    /// <summary>The screens of UIScreens whose objects are shown.</summary>
    public static string[] ShownScreens(UIScreens ui)
        => ui.GetElements().Cast<MonoBehaviour>().Where(m => m.gameObject.activeSelf).Select(m => m.gameObject.name).ToArray();
}
