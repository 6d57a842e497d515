/*
 * Builds the presents flow on top of the screens and inventory already in the scene. It adds the
 * chest with its render, the forge, the home page and PlayerData's present template. It then adds
 * the present screen and the idle present screen as one PRESENT_HUD composition, and the mechanic
 * progress widget inside the existing GAME_PROGRESS composition. The forge's current item comes
 * from Database.Instance and the widgets go on UIScreens' canvas, so both must exist first. The
 * three new screen objects are deactivated only after every field has been filled, and the
 * GameManager's sound array and particle list each gain one entry.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The presents: the chest and its render (cameras, the present object), the home's forge with
    /// the knife the character has on, the skin previews, the home page's town hall the camera goes
    /// back to, the presents the game gives (PlayerData's template), the present screen (PRESENT_HUD)
    /// with its knife popup, the idle present screen, and the mechanic progress on the progress
    /// screen with its stages. Runs after PartScreens and PartInventory.
    /// </summary>
    private static void PartScreensPresents()
    {
        var chest = new GameObject("Chest").AddComponent<Chest>();
        var render = new GameObject("ChestRender").AddComponent<ChestRender>();
        render.transform.SetParent(chest.transform, false);
        // Nothing in the game enables the render (its OnDisable takes the camera back to the
        // building the player came from, and would run on leaving the scene after the save is gone).
        render.enabled = false;
        var present = new GameObject("Present", typeof(Animator)).AddComponent<PresentAnimation>().gameObject;
        present.transform.SetParent(render.transform, false);
        // The present object starts hidden under the render; ScreenPresent receives the same
        // object as presentObj.
        present.SetActive(false);
        Inspector.Set(render, "mainCamera", Camera.main);
        Inspector.Set(render, "chestCamera", new GameObject("ChestCamera").AddComponent<Camera>());
        Inspector.Set(render, "presentParticles", new GameObject("PresentParticles"));
        Inspector.Set(render, "present", present);
        Inspector.Set(render, "spawnPos", new GameObject("SpawnPos"));
        var forge = new GameObject("HomeForge").AddComponent<HomeForge>();
        Inspector.Set(forge, "objectRoot", new GameObject("Stand").transform);
        // GetItemByName needs the inventory database to be filled before this part runs.
        forge.characterCurrentItem = Database.Instance.GetItemByName("ClassicKnife");
        new GameObject("MatResources").AddComponent<MatResources>();
        new GameObject("HomePage").AddComponent<HomePage>().demoObjects.Add(new HomePage.DemoObject { value = new HomePage.Building { box = new GameObject("TownHall").transform } });
        // The template gives two presents: a mechanic one, then a knife one.
        Object.FindObjectOfType<PlayerData>().presentsDictionary.values = new List<PlayerSaveData.PresentPlayerPrefData>
        {
            new PlayerSaveData.PresentPlayerPrefData { presentType = Inventory.Item.presentTypeEnum.Mechanic },
            new PlayerSaveData.PresentPlayerPrefData { presentType = Inventory.Item.presentTypeEnum.Knife },
        };

        var screens = Object.FindObjectOfType<UIScreens>();
        var screen = Ui("ScreenPresent", screens.canvas.gameObject).AddComponent<ScreenPresent>();
        screen.presentObj = present;
        // Each of the four buttons gets an Animator and a CanvasGroup besides the button itself.
        foreach (string field in new[] { "rewardOpenPresentButton", "openPresentButton", "takePresentButton", "noThxButton" })
        {
            var button = NewButton(screen.gameObject, field);
            button.gameObject.AddComponent<Animator>();
            button.gameObject.AddComponent<CanvasGroup>();
            Inspector.Set(screen, field, button);
        }
        // Each text sits on an object with an Animator, under its own holder named with Parent
        // added; for example, topText sits under topTextParent.
        foreach (string field in new[] { "topText", "_presentName", "_presentTypeTitle", "_rewardText", "_rewardText1" })
            Inspector.Set(screen, field, Ui(field, Ui(field + "Parent", screen.gameObject), typeof(Animator)).AddComponent<TextMeshProUGUI>());
        Inspector.Set(screen, "lightImage", Ui("Light", screen.gameObject).AddComponent<Image>());
        Inspector.Set(screen, "_coinFlyList", new List<Image> { Ui("Coin", screen.gameObject).AddComponent<Image>() });
        Inspector.Set(screen, "coinEffect", Ui("CoinEffect", screen.gameObject).AddComponent<Coffee.UIExtensions.UIParticle>());
        // The popup is registered only when nothing loads from that path, so an existing popup is
        // kept and a second run adds nothing.
        if (Resources.Load<Popup>("Popups/PopupKnife") == null)
            Resources.Register("Popups/PopupKnife", Engine.BuildAsset(() =>
            {
                var popup = Ui("PopupKnife", null).AddComponent<PopupKnife>();
                Inspector.Set(popup, "closeButton", Ui("Close", popup.gameObject, typeof(Image)).AddComponent<Button>());
                return popup;
            }));
        var idle = Ui("ScreenIdlePresent", screens.canvas.gameObject).AddComponent<ScreenIdlePresent>();
        screens.compositions.Add(Composition(TypeScreen.PRESENT_HUD, screen));
        // The idle screen joins the composition just added, which is the list's last.
        screens.compositions[screens.compositions.Count - 1].elements.Add(new UIScreens.CompositionScreen.Element { element = idle });

        var mechanics = new GameObject("MechanicManager").AddComponent<MechanicManager>();
        // Two stages in order: GoldenKnife, then MintLeaf.
        var stages = new List<MechanicManager.Stage> { new MechanicManager.Stage { item = "GoldenKnife" }, new MechanicManager.Stage { item = "MintLeaf" } };
        Inspector.Set(mechanics, "mechanicProgress", new MechanicManager.Progress { stages = stages });
        Inspector.Set(mechanics, "siluetSpriteAssets", new Dictionary<MechanicIngredientType, Sprite> { { MechanicIngredientType.Default, new Sprite { name = "Silhouette" } } });
        var progress = Ui("WidgetMechanicProgress", screens.canvas.gameObject).AddComponent<WidgetMechanicProgress>();
        foreach (string field in new[] { "progressIngredientParent", "progressTopTextParent", "openParent" })
            Inspector.Set(progress, field, Ui(field, progress.gameObject));
        foreach (string field in new[] { "backIngredientImage", "fillImage", "openedIngredientImage" })
            Inspector.Set(progress, field, Ui(field, progress.gameObject).AddComponent<Image>());
        foreach (string field in new[] { "persentsText", "progressTopText", "openTopText", "ingredientNameText" })
            Inspector.Set(progress, field, Ui(field, Ui(field + "Parent", progress.gameObject)).AddComponent<TextMeshProUGUI>());
        Inspector.Set(progress, "shyness", (RectTransform)Ui("Shyness", progress.gameObject, typeof(Image)).transform);
        // Find returns null when no GAME_PROGRESS composition exists, and the elements access then
        // throws, so the screens must be built first. Unlike the idle screen, this element is
        // marked acitve.
        screens.compositions.Find(c => c.type == TypeScreen.GAME_PROGRESS).elements.Add(new UIScreens.CompositionScreen.Element { acitve = true, element = progress });
        foreach (MonoBehaviour element in new MonoBehaviour[] { screen, idle, progress })
            element.gameObject.SetActive(false);

        var manager = Object.FindObjectOfType<GameManager>();
        // The sounds are copied into a list, the clip named 65 is appended, and the result is set
        // back as a new, longer array.
        Inspector.Set(manager, "sounds", new List<AudioClip>(Inspector.Get<AudioClip[]>(manager, "sounds")) { new AudioClip { name = "65" } }.ToArray());
        // The particle list is changed in place, unlike the sound array, which is replaced.
        Inspector.Get<List<ParticleSystem>>(manager, "particles").Add(Effect("Present"));
    }
}
