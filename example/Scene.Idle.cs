/*
 * Builds the idle layer of the room scene: a progress widget and an IdleProgress on the UI canvas
 * with three present tiers, two customer slots with walking paths added into the room prefab that
 * RoomShower holds, and an IdleModel fed with a customer prefab and the path and slot lists
 * gathered while those slots are built. UIScreens and RoomShower are found with FindObjectOfType,
 * so both must already be in the scene.
 */
using System.Collections.Generic;
using Idle;
using PathCreation;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The idle game on the room: two customer slots with their paths in the room prefab, the idle
    /// model with its customers, and the progress bar whose tiers give presents. Runs after
    /// PartScreensRoom.
    /// </summary>
    private static void PartScreensRoomIdle()
    {
        var screens = Object.FindObjectOfType<UIScreens>();
        var bar = Ui("WidgetIdleProgress", screens.canvas.gameObject).AddComponent<WidgetIdleProgress>();
        Inspector.Set(bar, "_progressFill", Ui("Fill", bar.gameObject).AddComponent<Image>());
        Inspector.Set(bar, "_moneyParticlesPrefab", Engine.BuildAsset(() => Ui("Diamond", null).AddComponent<MoneyParticlePart>()));

        var progress = new GameObject("IdleProgress").AddComponent<IdleProgress>();
        progress.moneyView = Ui("MoneyView", screens.canvas.gameObject).AddComponent<Image>();
        progress.calc.enableViewRewardMoneyFake = true;
        progress.calc.delayRewardFake = 2f;
        // The two arrays are read in step: tier i gets update level i + 1 and the item at
        // "Inventory/Items/" plus presents[i], so _secondUpdate is 2 and _secondPresent is
        // steelgrater; these paths match the lower-cased names that PartInventory's Item
        // registers.
        string[] presents = { "mintleaf", "steelgrater", "goldenknife" };
        string[] tiers = { "_first", "_second", "_third" };
        for (int i = 0; i < 3; i++)
        {
            Inspector.Set(progress, tiers[i] + "Update", i + 1);
            Inspector.Set(progress, tiers[i] + "Present", Resources.Load<Inventory.Item>("Inventory/Items/" + presents[i]));
        }

        var room = Inspector.Get<GameObject>(Object.FindObjectOfType<RoomShower>(), "roomPrefab");
        var paths = new List<IdleModel.PathModel>();
        var slots = new List<IdleModel.SlotModel>();
        // The room object is changed inside BuildAsset, and the paths and slots lists are filled
        // by the lambda, so they hold both slots only once that call has run it.
        Engine.BuildAsset(() =>
        {
            for (int i = 0; i < 2; i++)
            {
                var slot = new GameObject("Slot" + i).AddComponent<CustomerSlot>();
                slot.transform.SetParent(room.transform, false);
                // Slot 0 stands at x 3 and slot 1 at x 6, both 2 behind the room's origin.
                slot.transform.localPosition = new Vector3(3f + 3f * i, 0f, -2f);
                slot.pointer = slot.transform;
                var path = slot.gameObject.AddComponent<PathCreator>();
                path.SetPoints(Vector3.zero, new Vector3(0f, 0f, -5f), new Vector3(5f, 0f, -5f));
                Inspector.Set(slot, "pathCreator", path);
                paths.Add(new IdleModel.PathModel { name = "Path" + i, lenght = path.path.length });
                // A slot names its path by the same "Path" + i string its PathModel carries, which
                // is what ties the two lists together.
                slots.Add(new IdleModel.SlotModel { name = slot.name, path = "Path" + i, modify = 1f });
            }
            return room;
        });
        var customer = Engine.BuildAsset(() => new GameObject("Customer", typeof(Animator)).AddComponent<Customer>());
        customer.animator = customer.GetComponent<Animator>();

        var model = new GameObject("IdleModel").AddComponent<IdleModel>();
        Inspector.Set(model, "customerPrefabs", new List<GameObject> { customer.gameObject });
        Inspector.Set(model, "paths", paths);
        Inspector.Set(model, "slots", slots);
        model.walkSpeed = 0.5f;
        model.delayReward = 8f;
        model.offlineMultiplier = 0.5f;
        model.capReward = new List<int> { 300, 600, 1200 };
    }
}
