/*
 * Steps through the game's UI screens after booting to the main scene, by calling
 * UIScreens.GoToScreen directly or by tapping buttons that screens hold in private fields. After
 * each step, Expect compares the names of the shown screens with the expected ones and folds any
 * mismatch into ok. Checks in between cover the inventory tab switch, the lit map points, the win
 * payout, the level rise on the progress screen, the rating emojis with the saved order flag, and
 * the home button reloading the boot scene. ShownScreens counts a screen as shown only if its
 * object is active and any CanvasGroup it has is not at zero alpha.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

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
        // Waits 45 frames for the transition, then needs an exact ordered match: an extra shown
        // screen or a different order fails. With no names given, as after "start: play", it
        // expects no screen shown at all.
        void Expect(string step, params string[] shown)
        {
            Engine.Step(45);
            string[] now = ShownScreens(ui);
            Console.WriteLine($"{step}: {ui.CurrentScreen} shows [{string.Join(", ", now)}]");
            ok &= now.SequenceEqual(shown);
        }
        // Reads the screen's private field by name through Inspector and clicks that component's
        // game object.
        void Tap(Component screen, string button) => Pointer.Click(Inspector.Get<Component>(screen, button).gameObject);

        // Each pair holds a screen type and the object name that should then be the only screen
        // shown.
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
        // The second tab was tapped, so the first tab's content must be hidden and the second's
        // shown.
        ok &= !tabs[0].content.activeSelf && tabs[1].content.activeSelf;
        Tap(inventory, "backButton");
        Expect("inventory: back", "ScreenGameplay");

        Tap(UnityEngine.Object.FindObjectOfType<ScreenGameplay>(), "_pauseButton");
        Expect("gameplay: pause", "BlackScreen");
        ui.GoToScreen(TypeScreen.BONUS_GAME_HUD);
        Expect("GoToScreen(BONUS_GAME_HUD)", "ScreenBonusGameplay");
        Tap(UnityEngine.Object.FindObjectOfType<ScreenBonusGameplay>(), "homeButton");
        Expect("bonus: home", "ScreenStartGame", "ScreenStartSlice");
        var start = UnityEngine.Object.FindObjectOfType<ScreenStartGame>();
        Engine.Step(90);
        // Counts the active map points on the start screen. The check below expects one more than
        // the level, so level 3 needs 4 lit points.
        int lit = Inspector.Get<RectTransform[]>(start, "points").Count(p => p.gameObject.activeSelf);
        Console.WriteLine($"start: level {PlayerData.Instance.level.Value}, {lit} map point(s) lit");
        ok &= lit == PlayerData.Instance.level + 1;
        Pointer.Click(start.transform.Find("Play").gameObject);
        Expect("start: play");

        ui.GoToScreen(TypeScreen.WIN_GAME);
        Expect("GoToScreen(WIN_GAME)", "ScreenWinGame");
        var win = UnityEngine.Object.FindObjectOfType<ScreenWinGame>();
        int money = GameController.GetMoney();
        // Polls for up to 600 frames until the money changes, then waits 90 more frames before
        // reading the total.
        Engine.StepUntil(() => GameController.GetMoney() != money, 600);
        Engine.Step(90);
        Console.WriteLine($"win: reward {Inspector.Get<TMPro.TextMeshProUGUI>(win, "rewardText").text} paid, money {money} -> {GameController.GetMoney()}");
        // The expected total is the old money plus the screen's reward plus 25 per level. For
        // example, 100 money, a reward of 50 and level 2 give 100 + 50 + 50 = 200.
        ok &= GameController.GetMoney() == money + win.reward + PlayerData.Instance.level * 25;
        Tap(win, "nextButton");
        Expect("win: next");

        ui.GoToScreen(TypeScreen.GAME_PROGRESS);
        Expect("GoToScreen(GAME_PROGRESS)", "ScreenProgress", "WidgetMechanicProgress");
        var progress = UnityEngine.Object.FindObjectOfType<ScreenProgress>();
        int level = PlayerData.Instance.level;
        progress.StartLoading(1f);
        // StepUntil returns false if the level has not changed within 600 frames, and that fails
        // the job.
        ok &= Engine.StepUntil(() => PlayerData.Instance.level != level, 600);
        Console.WriteLine($"progress: bar {Inspector.Get<UnityEngine.UI.Slider>(progress, "slider").value:0.##}, level {level} -> {PlayerData.Instance.level.Value}");
        Tap(progress, "nextButton");
        Expect("progress: next (rewarded ad)", "ScreenStartGame", "ScreenStartSlice");

        ui.GoToScreen(TypeScreen.ORDER_RESULT);
        Expect("GoToScreen(ORDER_RESULT)", "WidgetCustomerRating");
        var rating = UnityEngine.Object.FindObjectOfType<WidgetCustomerRating>();
        rating.ShowEmoji(Person.EmotionType.happy);
        Engine.Step(30);
        int emojis = rating.GetComponentsInChildren<RawImage>().Length;
        LevelData played = GameManager.Instance.CurrentLevelData;
        // The flag lives in PlayerPrefs under the level data's name and its currentLevel, and 1
        // means ordered.
        bool ordered = PlayerPrefs.GetInt($"{played.name}_{played.currentLevel}_isOrdered") == 1;
        Console.WriteLine($"rating: happy, {emojis} emojis fly; \"{played.name}\" marked ordered: {ordered}");
        ok &= emojis > 0 && ordered;

        ui.GoToScreen(TypeScreen.GAME_HUD);
        Expect("GoToScreen(GAME_HUD)", "ScreenGameplay");
        Tap(UnityEngine.Object.FindObjectOfType<ScreenGameplay>(), "homeButton");
        // The scene name is read straight after the home tap, before RunUntilMain loads Main
        // again, and must equal Player.BootScene.
        string home = SceneManager.GetActiveScene().name;
        bool back = Player.RunUntilMain();
        Console.WriteLine($"gameplay: home loads \"{home}\", then \"{SceneManager.GetActiveScene().name}\" again");
        return ok && home == Player.BootScene && back;
    }

    /// <summary>The screens of UIScreens whose objects are shown (and not faded out).</summary>
    public static string[] ShownScreens(UIScreens ui)
        => ui.GetElements().Cast<MonoBehaviour>().Where(m => m.gameObject.activeSelf && (m.GetComponent<CanvasGroup>()?.alpha ?? 1f) > 0f).Select(m => m.gameObject.name).ToArray();
}
