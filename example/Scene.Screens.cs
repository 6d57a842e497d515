/*
 * Builds the UI canvas that holds UIScreens and one object per game screen. Each screen's fields
 * are filled by name through Inspector.Set, and each screen is then registered in
 * UIScreens.compositions under its TypeScreen. Ui creates every RectTransform object, and
 * NewButton, Composition and Effect wrap patterns that repeat. The method also appends a sound and
 * two particle effects to a GameManager it looks up rather than creates, so one, such as the one
 * PartGameManager adds, must already be in the scene. PartSettings and PartScreensTeabank find and
 * extend the compositions list assigned here, so they must run after this part.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The screens' canvas: UIScreens with one composition per screen, the screens hidden until shown; the sound and effects the screens ask the game manager for.</summary>
public static partial class MainSceneBuilder
{
    private static void PartScreens()
    {
        // With a null parent the canvas is a scene root, and every screen below is parented to it.
        var canvas = Ui("Canvas", null, typeof(Canvas), typeof(GraphicRaycaster));
        var screens = canvas.AddComponent<UIScreens>();
        // Later parts reach the canvas through screens.canvas, for example to parent the tea bank
        // popup, so this reference must be set here.
        screens.canvas = canvas.GetComponent<Canvas>();

        // The black screen serves as the PAUSE_HUD composition and is left out of the deactivation
        // loop at the end, so it starts active.
        var black = Ui("BlackScreen", canvas, typeof(Image)).AddComponent<BlackScreen>();
        black.GetComponent<Image>().color = Color.black;

        var gameplay = Ui("ScreenGameplay", canvas).AddComponent<ScreenGameplay>();
        Inspector.Set(gameplay, "homeButton", Ui("Home", gameplay.gameObject, typeof(Button)).GetComponent<Button>());
        Inspector.Set(gameplay, "_pauseButton", Ui("Pause", gameplay.gameObject, typeof(Button)).GetComponent<Button>());
        Inspector.Set(gameplay, "words", Ui("Words", gameplay.gameObject, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
        Inspector.Set(gameplay, "goodWords", new[] { "Great!", "Perfect!", "Yummy!" });
        Inspector.Set(gameplay, "badWords", new[] { "Oops!", "Too bad!" });

        var bonus = Ui("ScreenBonusGameplay", canvas).AddComponent<ScreenBonusGameplay>();
        // Each object is named after the field it fills, so "homeButton" gets a child named
        // "homeButton".
        foreach (string field in new[] { "homeButton", "_pauseButton" })
            Inspector.Set(bonus, field, Ui(field, bonus.gameObject, typeof(Button)).GetComponent<Button>());
        foreach (string field in new[] { "label0", "label1" })
            Inspector.Set(bonus, field, Ui(field, bonus.gameObject, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());

        var fail = Ui("ScreenFailGame", canvas).AddComponent<ScreenFailGame>();
        // The cast cannot fail because Ui creates every object with a RectTransform.
        Inspector.Set(fail, "cryLiquid", (RectTransform)Ui("CryLiquid", fail.gameObject).transform);
        Inspector.Set(fail, "arrowRestartImage", (RectTransform)Ui("ArrowRestart", fail.gameObject).transform);
        Inspector.Set(fail, "restartButton", Ui("Restart", fail.gameObject, typeof(Button)).GetComponent<Button>());

        var inventory = Ui("ScreenInventory", canvas).AddComponent<ScreenInventory>();
        // NewButton adds a RewardButton and returns it as a CustomButton, with a "Blink" child
        // already wired.
        Inspector.Set(inventory, "backButton", NewButton(inventory.gameObject, "Back"));
        var tabs = new List<ScreenInventory.InventoryTab>();
        foreach (string tab in new[] { "Knives", "Plates" })
            tabs.Add(new ScreenInventory.InventoryTab { button = NewButton(inventory.gameObject, tab + "Tab"), content = Ui(tab, inventory.gameObject) });
        Inspector.Set(inventory, "InventoryTabs", tabs);

        // The pour and fish cleaning screens get no fields set, only their component.
        var pour = Ui("ScreenPour", canvas).AddComponent<ScreenPour>();
        var cleaning = Ui("ScreenFishCleaning", canvas).AddComponent<ScreenFishCleaning>();

        var start = Ui("ScreenStartGame", canvas).AddComponent<ScreenStartGame>();
        var points = new RectTransform[10];
        for (int i = 0; i < points.Length; i++)
            (points[i] = (RectTransform)Ui("Point" + i, start.gameObject).transform).gameObject.SetActive(false);
        Inspector.Set(start, "points", points);
        // The Play button closes the start screen directly through its own CloseScreen.
        Ui("Play", start.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(start.CloseScreen);

        var win = Ui("ScreenWinGame", canvas).AddComponent<ScreenWinGame>();
        // Each of the five fields gets a holder object with three Image children named after the
        // field plus an index, from "stars0" to "stars2".
        foreach (string field in new[] { "resultItems", "starFlyCoins", "stars", "coins", "starCoin" })
        {
            var items = Ui(field, win.gameObject);
            var list = new List<Image>();
            for (int i = 0; i < 3; i++)
                list.Add(Ui(field + i, items, typeof(Image)).GetComponent<Image>());
            // resultItems takes the GameObjects of its images, and the others take the images
            // themselves. The cast to object lets both list types share one conditional
            // expression.
            Inspector.Set(win, field, field == "resultItems" ? (object)list.ConvertAll(x => x.gameObject) : list);
        }
        Inspector.Set(win, "resultEffect", Ui("ResultEffect", win.gameObject).AddComponent<Coffee.UIExtensions.UIParticle>());
        Inspector.Set(win, "rewardText", Ui("Reward", win.gameObject, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
        Inspector.Set(win, "hasProgressBar", true);
        win.reward = 100;
        var winNext = Ui("Next", win.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
        winNext.onClick.AddListener(win.CloseScreen);
        Inspector.Set(win, "nextButton", winNext);

        // This screen is hidden by a CanvasGroup alpha of 0 instead of being deactivated, so it
        // stays out of the final SetActive loop.
        var progress = Ui("ScreenProgress", canvas, typeof(CanvasGroup)).AddComponent<ScreenProgress>();
        progress.GetComponent<CanvasGroup>().alpha = 0f;
        foreach (string field in new[] { "nextButton", "loseItButton" })
            Inspector.Set(progress, field, Ui(field, progress.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>());
        // This reads back the button stored just above, so it must follow that loop.
        Inspector.Set(progress, "_nextButtonImage", Inspector.Get<Button>(progress, "nextButton").GetComponent<Image>());
        foreach (string field in new[] { "_defaultNextButtonTitle", "_rewardNextButtonTitle" })
            Inspector.Set(progress, field, Ui(field, progress.gameObject, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
        Inspector.Set(progress, "slider", Ui("Slider", progress.gameObject, typeof(Slider)).GetComponent<Slider>());
        Inspector.Set(progress, "imagePipe", Ui("Pipe", progress.gameObject, typeof(Image)).GetComponent<Image>());

        // The rating widget is also hidden only by alpha, and it carries its own raycaster and a
        // UIHideComponent.
        var rating = Ui("WidgetCustomerRating", canvas, typeof(CanvasGroup), typeof(GraphicRaycaster), typeof(UIHideComponent)).AddComponent<WidgetCustomerRating>();
        rating.GetComponent<CanvasGroup>().alpha = 0f;
        var spawn = (RectTransform)Ui("EmojiSpawn", rating.gameObject).transform;
        spawn.sizeDelta = new Vector2(600f, 1200f);
        Inspector.Set(rating, "emojiSpawnPosition", spawn);
        Inspector.Set(rating, "emojiIconPrefab", (RectTransform)Engine.BuildAsset(() => Ui("Emoji", null, typeof(RawImage))).transform);
        foreach (string field in new[] { "goodEmoji", "notBadEmoji", "badEmoji" })
            Inspector.Set(rating, field, new Texture[] { new Texture2D(64, 64, TextureFormat.RGBA32, false) { name = field } });
        Inspector.Set(rating, "likeParticles", new[] { Ui("Likes", rating.gameObject, typeof(ParticleSystem)).GetComponent<ParticleSystem>() });
        new GameObject("Crab").AddComponent<CrabController>();
        new GameObject("Curtains").AddComponent<CurtainManager>();

        var manager = Object.FindObjectOfType<GameManager>();
        // A missing sounds array is treated as empty, and the "CoinFirstLoad" clip is appended
        // after any existing clips.
        var sounds = new List<AudioClip>(Inspector.Get<AudioClip[]>(manager, "sounds") ?? new AudioClip[0]) { new AudioClip { name = "CoinFirstLoad" } };
        Inspector.Set(manager, "sounds", sounds.ToArray());
        // A null list is replaced by a new one. That is why the list is set back on the manager
        // afterwards.
        var particles = Inspector.Get<List<ParticleSystem>>(manager, "particles") ?? new List<ParticleSystem>();
        particles.AddRange(new[] { Effect("Star"), Effect("RunSpeed") });
        Inspector.Set(manager, "particles", particles);

        // Assigning a new list replaces any earlier compositions. Each entry wraps one screen as a
        // single active element.
        screens.compositions = new List<UIScreens.CompositionScreen>
        {
            Composition(TypeScreen.START_GAME, start),
            Composition(TypeScreen.WIN_GAME, win),
            Composition(TypeScreen.GAME_PROGRESS, progress),
            Composition(TypeScreen.ORDER_RESULT, rating),
            Composition(TypeScreen.GAME_HUD, gameplay),
            Composition(TypeScreen.PAUSE_HUD, black),
            Composition(TypeScreen.BONUS_GAME_HUD, bonus),
            Composition(TypeScreen.FAIL_GAME, fail),
            Composition(TypeScreen.INVENTORY_SCREEN, inventory),
            Composition(TypeScreen.POUR_HUD, pour),
            Composition(TypeScreen.FISH_CLEANING, cleaning),
        };
        // All eight listed screens start inactive. The black screen, the progress screen and the
        // rating widget are left active.
        foreach (MonoBehaviour screen in new MonoBehaviour[] { gameplay, bonus, fail, inventory, pour, cleaning, start, win })
            screen.gameObject.SetActive(false);
    }

    /// <summary>
    /// Every UI object starts with a RectTransform, which makes the RectTransform casts elsewhere
    /// valid. The components are added in the order given.
    /// </summary>
    private static GameObject Ui(string name, GameObject parent, params System.Type[] components)
    {
        var go = new GameObject(name, typeof(RectTransform));
        // A null parent leaves the object at the scene root. Passing false keeps its local
        // position, rotation and scale unchanged when it is reparented.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// Particle effects for the GameManager are built through Engine.BuildAsset under the given
    /// name.
    /// </summary>
    private static ParticleSystem Effect(string name)
        => Engine.BuildAsset(() => new GameObject(name).AddComponent<ParticleSystem>());

    /// <summary>
    /// The button object carries an Image plus a RewardButton, and a child "Blink" Image is set as
    /// the button's blink transform.
    /// </summary>
    private static CustomButton NewButton(GameObject parent, string name)
    {
        var button = Ui(name, parent, typeof(Image)).AddComponent<RewardButton>();
        Inspector.Set(button, "blink", (RectTransform)Ui("Blink", button.gameObject, typeof(Image)).transform);
        return button;
    }

    /// <summary>
    /// Each element passed becomes one entry with acitve set to true, in the order passed; with no
    /// elements the composition has an empty list.
    /// </summary>
    private static UIScreens.CompositionScreen Composition(TypeScreen type, params MonoBehaviour[] elements)
    {
        var composition = new UIScreens.CompositionScreen { type = type, elements = new List<UIScreens.CompositionScreen.Element>() };
        foreach (var element in elements)
            composition.elements.Add(new UIScreens.CompositionScreen.Element { acitve = true, element = element });
        return composition;
    }
}
