using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The screens' canvas: UIScreens with one composition per screen, the screens hidden until shown.</summary>
public static partial class MainSceneBuilder
{
    private static void PartScreens()
    {
        var canvas = Ui("Canvas", null, typeof(Canvas), typeof(GraphicRaycaster));
        var screens = canvas.AddComponent<UIScreens>();
        screens.canvas = canvas.GetComponent<Canvas>();

        var black = Ui("BlackScreen", canvas, typeof(Image)).AddComponent<BlackScreen>();
        black.GetComponent<Image>().color = Color.black;

        var gameplay = Ui("ScreenGameplay", canvas).AddComponent<ScreenGameplay>();
        Inspector.Set(gameplay, "homeButton", Ui("Home", gameplay.gameObject, typeof(Button)).GetComponent<Button>());
        Inspector.Set(gameplay, "_pauseButton", Ui("Pause", gameplay.gameObject, typeof(Button)).GetComponent<Button>());

        var bonus = Ui("ScreenBonusGameplay", canvas).AddComponent<ScreenBonusGameplay>();
        foreach (string field in new[] { "homeButton", "_pauseButton" })
            Inspector.Set(bonus, field, Ui(field, bonus.gameObject, typeof(Button)).GetComponent<Button>());
        foreach (string field in new[] { "label0", "label1" })
            Inspector.Set(bonus, field, Ui(field, bonus.gameObject, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());

        var fail = Ui("ScreenFailGame", canvas).AddComponent<ScreenFailGame>();
        Inspector.Set(fail, "cryLiquid", (RectTransform)Ui("CryLiquid", fail.gameObject).transform);
        Inspector.Set(fail, "arrowRestartImage", (RectTransform)Ui("ArrowRestart", fail.gameObject).transform);
        Inspector.Set(fail, "restartButton", Ui("Restart", fail.gameObject, typeof(Button)).GetComponent<Button>());

        var inventory = Ui("ScreenInventory", canvas).AddComponent<ScreenInventory>();
        Inspector.Set(inventory, "backButton", NewButton(inventory.gameObject, "Back"));
        var tabs = new List<ScreenInventory.InventoryTab>();
        foreach (string tab in new[] { "Knives", "Plates" })
            tabs.Add(new ScreenInventory.InventoryTab { button = NewButton(inventory.gameObject, tab + "Tab"), content = Ui(tab, inventory.gameObject) });
        Inspector.Set(inventory, "InventoryTabs", tabs);

        var pour = Ui("ScreenPour", canvas).AddComponent<ScreenPour>();
        var cleaning = Ui("ScreenFishCleaning", canvas).AddComponent<ScreenFishCleaning>();

        screens.compositions = new List<UIScreens.CompositionScreen>
        {
            Composition(TypeScreen.START_GAME),
            Composition(TypeScreen.GAME_HUD, gameplay),
            Composition(TypeScreen.PAUSE_HUD, black),
            Composition(TypeScreen.BONUS_GAME_HUD, bonus),
            Composition(TypeScreen.FAIL_GAME, fail),
            Composition(TypeScreen.INVENTORY_SCREEN, inventory),
            Composition(TypeScreen.POUR_HUD, pour),
            Composition(TypeScreen.FISH_CLEANING, cleaning),
        };
        foreach (MonoBehaviour screen in new MonoBehaviour[] { gameplay, bonus, fail, inventory, pour, cleaning })
            screen.gameObject.SetActive(false);
    }

    private static GameObject Ui(string name, GameObject parent, params System.Type[] components)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    private static CustomButton NewButton(GameObject parent, string name)
    {
        var button = Ui(name, parent, typeof(Image)).AddComponent<RewardButton>();
        Inspector.Set(button, "blink", (RectTransform)Ui("Blink", button.gameObject, typeof(Image)).transform);
        return button;
    }

    private static UIScreens.CompositionScreen Composition(TypeScreen type, params MonoBehaviour[] elements)
    {
        var composition = new UIScreens.CompositionScreen { type = type, elements = new List<UIScreens.CompositionScreen.Element>() };
        foreach (var element in elements)
            composition.elements.Add(new UIScreens.CompositionScreen.Element { acitve = true, element = element });
        return composition;
    }
}
