/*
 * Builds the room side of the game. PartScreensRoom adds the ad controller, an Eye on the scene's
 * camera, a RoomShower holding the room asset, and the room screen, wallet and offline income
 * dialog as one ROOM_SCREEN composition on UIScreens' canvas; all three are then hidden.
 * RoomPrefab makes the room asset, with four items built by RoomItemOf that share one upgrade
 * button asset from UpgradeButtonPrefab, plus a road with a car. OfflineIncome builds its dialog
 * directly on the canvas rather than as an asset. UIScreens must already be in the scene, since
 * its canvas and composition list are used as found.
 */
using System.Collections.Generic;
using System.Linq;
using PathCreation;
using PathCreation.Examples;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The room: RoomShower with the room prefab, the room screen (road map, wallet, offline income)
    /// added to UIScreens, the ad controller, and the eye on the main camera. Runs after PartScreens.
    /// </summary>
    private static void PartScreensRoom()
    {
        new GameObject("AdsController").AddComponent<AdsController>();
        // Takes whichever camera FindObjectOfType returns first. The Eye is added to that camera's
        // object and points back at it.
        var camera = Object.FindObjectOfType<Camera>();
        Inspector.Set(camera.gameObject.AddComponent<Eye>(), "mainCamera", camera);
        Inspector.Set(new GameObject("RoomShower").AddComponent<RoomShower>(), "roomPrefab", RoomPrefab());

        var screens = Object.FindObjectOfType<UIScreens>();
        var screen = Ui("ScreenRoom", screens.canvas.gameObject).AddComponent<ScreenRoom>();
        Inspector.Set(screen, "normalBar", Ui("NormalBar", screen.gameObject).AddComponent<Slider>());
        Inspector.Set(screen, "normalBarText", Ui("NormalBarText", screen.gameObject).AddComponent<TextMeshProUGUI>());
        var road = Ui("RoadMap", screen.gameObject).AddComponent<RoadMapUI>();
        Inspector.Set(road, "_dayDisplayBackground", Ui("Day", road.gameObject).AddComponent<Image>());
        Inspector.Set(road, "_dayDisplayText", Ui("DayText", road.gameObject).AddComponent<TextMeshProUGUI>());

        var wallet = Ui("WidgetWallet", screens.canvas.gameObject).AddComponent<WidgetWallet>();
        Inspector.Set(wallet, "moneyCountText", Ui("Count", wallet.gameObject).AddComponent<TextMeshProUGUI>());
        // The coin's Image and its RectTransform fill two fields, so both refer to the same
        // object.
        var coin = Ui("Coin", wallet.gameObject).AddComponent<Image>();
        Inspector.Set(wallet, "_moneyImage", coin);
        Inspector.Set(wallet, "_moneyImageTransform", coin.rectTransform);

        var offline = OfflineIncome(screens.canvas.gameObject);
        screens.compositions.Add(Composition(TypeScreen.ROOM_SCREEN, screen, wallet));
        // Last is the ROOM_SCREEN composition just added, so the offline dialog joins the room
        // screen and the wallet there.
        screens.compositions.Last().elements.Add(new UIScreens.CompositionScreen.Element { element = offline });
        foreach (MonoBehaviour element in new MonoBehaviour[] { screen, wallet, offline })
            element.gameObject.SetActive(false);
    }

    /// <summary>A room of a floor, two tables and a turning tree, each with four stages; the fourth is had by an ad. Cars drive by on a road.</summary>
    private static GameObject RoomPrefab() => Engine.BuildAsset(() =>
    {
        var room = new GameObject("Room").AddComponent<Room>();
        var eye = new GameObject("Eye").AddComponent<Camera>();
        eye.transform.SetParent(room.transform, false);
        // The room's camera stands 10 up and 10 back at x 4 and tilts 40 degrees down, over the
        // items laid out from x 0 to 9.
        eye.transform.SetPositionAndRotation(new Vector3(4f, 10f, -10f), Quaternion.Euler(40f, 0f, 0f));
        var button = UpgradeButtonPrefab();
        var types = new[] { RoomItem.ItemType.WallFloor, RoomItem.ItemType.Table1, RoomItem.ItemType.Table2, RoomItem.ItemType.Tree };
        Inspector.Set(room, "eye", eye);
        Inspector.Set(room, "_tutorialTableId", 1);
        // Items are made in the order of types, so index 0 is WallFloor and index 3 is Tree. The
        // index also sets each item's x position.
        Inspector.Set(room, "roomItems", types.Select((type, i) => RoomItemOf(room.gameObject, type, i, button)).ToArray());
        // RoomItems[3] is taken to be the Tree from the order above; it gets a RotateItem with
        // speed 30.
        Inspector.Set(room.RoomItems[3].gameObject.AddComponent<RotateItem>(), "_speed", 30f);

        var cars = new GameObject("Cars").AddComponent<RoomCars>();
        cars.transform.SetParent(room.transform, false);
        var road = new GameObject("Road").AddComponent<PathCreator>();
        road.transform.SetParent(cars.transform, false);
        // A straight road 40 long along x, at z 10, behind the items.
        road.SetPoints(new Vector3(-20f, 0f, 10f), new Vector3(20f, 0f, 10f));
        var car = new GameObject("Car").AddComponent<PathFollower>();
        car.transform.SetParent(cars.transform, false);
        Inspector.Set(cars, "cars", new List<GameObject> { car.gameObject });
        Inspector.Set(cars, "paths", new List<PathCreator> { road });
        // Cars rest between 1 and 3 before driving and follow the road at speed 10.
        Inspector.Set(cars, "minTimeRest", 1f);
        Inspector.Set(cars, "maxTimeRest", 3f);
        Inspector.Set(cars, "followerSpeed", 10f);
        return room.gameObject;
    });

    private static RoomItem RoomItemOf(GameObject room, RoomItem.ItemType type, int index, UpgradeButton button)
    {
        var item = new GameObject(type.ToString()).AddComponent<RoomItem>();
        item.transform.SetParent(room.transform, false);
        // Items sit 3 apart on x: 0, 3, 6 and 9 for indexes 0 to 3.
        item.transform.localPosition = new Vector3(index * 3f, 0f, 0f);
        item.itemType = type;
        int[] prices = { 0, 100, 250, 600 };
        // Stage s costs prices[s], so 0, 100, 250 and 600. Its multiplier is 1 + 0.5s (1, 1.5, 2,
        // 2.5) and its points are 10s (0, 10, 20, 30). Only stage 3 is byReward.
        Inspector.Set(item, "statePrefabs", prices.Select((price, stage) => new RoomItem.State
        {
            prefab = new GameObject($"{type} stage {stage}"), price = price, multiplier = 1f + 0.5f * stage, points = 10 * stage, byReward = stage == 3
        }).ToList());
        var position = new GameObject("ButtonPosition");
        position.transform.SetParent(item.transform, false);
        // The upgrade button's spot is 2 units above the item.
        position.transform.localPosition = Vector3.up * 2f;
        Inspector.Set(item, "upgradeButtonPosition", position.transform);
        // The same button asset is passed to every item.
        Inspector.Set(item, "upgradeButtonPrefab", button);
        Inspector.Set(item, "showUpgradeAnimation", true);
        return item;
    }

    /// <summary>The upgrade button: a small arrow that opens into the buy button with the price.</summary>
    private static UpgradeButton UpgradeButtonPrefab() => Engine.BuildAsset(() =>
    {
        var button = Ui("UpgradeButton", null, typeof(Image)).AddComponent<UpgradeButton>();
        GameObject b = button.gameObject;
        Inspector.Set(button, "levelNumber", Ui("Level", b).AddComponent<TextMeshProUGUI>());
        var info = Ui("Info", b);
        Inspector.Set(button, "infoPanel", info.transform);
        Inspector.Set(button, "price", Ui("Price", info).AddComponent<TextMeshProUGUI>());
        Inspector.Set(button, "notEnoughMoneyText", Ui("NotEnoughMoney", info).AddComponent<TextMeshProUGUI>());
        Inspector.Set(button, "rewardInfo", Ui("Reward", info).transform);
        Inspector.Set(button, "moneyInfo", Ui("Money", info).transform);
        foreach (string sprites in new[] { "buyButtonSprites", "rewardButtonSprites", "noMoneyButtonSprites" })
            Inspector.Set(button, sprites, new[] { new Sprite { name = sprites + " 0" }, new Sprite { name = sprites + " 1" } });
        Inspector.Set(button, "spritesChangeSpeed", 0.05f);
        var visual = Ui("Visual", b, typeof(Image));
        Inspector.Set(button, "visionTransform", visual.transform);
        // visionTransform and vision both get the Visual child's transform.
        Inspector.Set(button, "vision", visual.transform);
        Inspector.Set(button, "image", visual.GetComponent<Image>());
        // Both positions are the button's own transform, so they coincide.
        Inspector.Set(button, "closePosition", b.transform);
        Inspector.Set(button, "openPosition", b.transform);
        // The opened Buy button is a child of the small button and has its own Vision child.
        var opened = NewButton(b, "Buy");
        Inspector.Set(opened, "vision", Ui("Vision", opened.gameObject).transform);
        Inspector.Set(button, "openedButton", opened);
        return button;
    });

    /// <summary>The offline income dialog: agree pays the income, the ad button the income and a boost.</summary>
    private static WidgetOfflineIncome OfflineIncome(GameObject canvas)
    {
        var widget = Ui("WidgetOfflineIncome", canvas).AddComponent<WidgetOfflineIncome>();
        GameObject w = widget.gameObject;
        foreach (string image in new[] { "_backgroundImage", "_sheetImage", "_moneyBagImage" })
            Inspector.Set(widget, image, Ui(image, w).AddComponent<Image>());
        Inspector.Set(widget, "_titlePart", Ui("Title", w).transform);
        Inspector.Set(widget, "_moneyBagPart", Ui("MoneyBag", w, typeof(Button)).transform);
        Inspector.Set(widget, "_moneyBagSprites", new[] { new Sprite { name = "bag small" }, new Sprite { name = "bag big" } });
        foreach (string text in new[] { "_defaultMoneyCountText", "_rewardMoneyCountText" })
            Inspector.Set(widget, text, Ui(text, w).AddComponent<TextMeshProUGUI>());
        foreach (string button in new[] { "_agreeButton", "_rewardButton" })
            Inspector.Set(widget, button, Ui(button, w).AddComponent<Button>());
        Inspector.Set(widget, "_moneyImageTransform", Ui("Money", w).transform);
        Inspector.Set(widget, "_moneyRewardImageTransform", Ui("RewardMoney", w).transform);
        // 5 money particles for the plain payout and 3 for the reward.
        Inspector.Set(widget, "_defaultMoneyParticlesCount", 5);
        Inspector.Set(widget, "_rewardMoneyParticlesCount", 3);
        // The particle is built as its own asset, not placed on the canvas.
        Inspector.Set(widget, "_moneyParticlesPrefab", Engine.BuildAsset(() => Ui("MoneyParticle", null).AddComponent<MoneyParticlePart>()));
        return widget;
    }
}
