/*
 * Builds the wok table with its wok and cap managers, touch follower, sound service and camera
 * provider. The provider's camera sits on a CameraTransformer rig and starts inactive. It then
 * adds the wok serving phase, a UIManager only when the scene has none, the Game object with its
 * controllers, and the order phase with second and third plates. It also adds a WokPlate collider
 * and a HUD whose libra widget starts hidden. Finally it registers the "WokSurvingStart" prefab by
 * name, built with a camera, a spawn point, drop settings and a Libra with its display.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The wok's table: the wok and cap parents, the transformer that closes the wok, the serving
    /// stage, the services the start phase resolves, the plate it drops on (layer WokPlates), the
    /// HUD's libra widget, and the prefab "WokSurvingStart" its phase data loads.
    /// </summary>
    private static void PartWok()
    {
        var table = new GameObject("WokTable");
        var manager = table.AddComponent<WokManager>();
        Inspector.Set(manager, "wokParent", new GameObject("WokParent"));
        Inspector.Set(manager, "krishkaParent", new GameObject("KrishkaParent"));
        table.AddComponent<WokCapManager>();
        Inspector.Set(table.AddComponent<WokTouchFollower>(), "target", table.transform);
        Inspector.Set(table.AddComponent<GameSoundService>(), "tableActivateSound", ScriptableObject.CreateInstance<SoundEffect>());
        var playCamera = new GameObject("WokCamera", typeof(Camera));
        playCamera.transform.SetParent(new GameObject("WokCameraRig", typeof(CameraTransformer)).transform, false);
        // The wok camera starts inactive.
        playCamera.SetActive(false);
        Inspector.Set(table.AddComponent<CameraProviderService>(), "playCamera", playCamera.GetComponent<Camera>());
        NigiriWokParts.WokTransformer();
        var serving = new GameObject("WokSurvingPhase").AddComponent<WokSurvingPhase>();
        Inspector.Set(serving, "_wokSpawnPosition", table.transform);
        Inspector.Set(serving, "_tutorialAppearTime", 1f);
        // This check keeps an existing UIManager and only creates one, with its tutorial canvas,
        // when none is found.
        if (Object.FindObjectOfType<UIManager>() == null)
            Inspector.Set(new GameObject("UIManager").AddComponent<UIManager>(), "tutorialCanvas", new GameObject("TutorialCanvas").AddComponent<TutorialCanvas>());
        var game = new GameObject("Game").AddComponent<Game>();
        Inspector.Set(game, "kitchenController", game.gameObject.AddComponent<KitchenController>());
        // Camera.main finds a camera tagged MainCamera. With no such camera it is null, and this
        // line throws.
        Inspector.Set(game, "cameraController", Camera.main.gameObject.AddComponent<CameraController>());
        Inspector.Set(game, "assetData", ScriptableObject.CreateInstance<AssetData>());
        var order = new GameObject("OrderPhase").AddComponent<OrderPhaseData>();
        Inspector.Set(order, "orderPhase", order.gameObject.AddComponent<OrderPhase>());
        Inspector.Set(order, "secondPlateObject", new GameObject("SecondPlate"));
        Inspector.Set(order, "thirdPlateObject", new GameObject("ThirdPlate"));
        // These read back the plate objects set just above, placing them symmetrically at x = -2
        // and x = 2, each 2 units forward.
        order.SecondPlateObject.transform.position = new Vector3(-2f, 0f, 2f);
        order.ThirdPlateObject.transform.position = new Vector3(2f, 0f, 2f);
        Inspector.Set(order.gameObject.AddComponent<Survivors>(), "orderPhaseData", order);
        // The "WokPlates" layer must be defined, or NameToLayer yields -1.
        var plate = new GameObject("WokPlate", typeof(BoxCollider)) { layer = LayerMask.NameToLayer("WokPlates") };
        var hud = new GameObject("HUD").AddComponent<HUD>();
        var libraWidget = new GameObject("LibraWidget");
        libraWidget.SetActive(false);
        Inspector.Set(hud, "libraWidget", libraWidget);
        Resources.Register("WokSurvingStart", Engine.BuildAsset(() =>
        {
            var start = new GameObject("WokSurvingStart").AddComponent<WokSurvingStartPhase>();
            var spawn = new GameObject("WokSpawn").transform;
            spawn.SetParent(start.transform, false);
            // The spawn point sits 2 units above the start phase, and _startYOffset adds 1 more.
            spawn.localPosition = new Vector3(0f, 2f, 0f);
            var camera = new GameObject("Camera", typeof(Camera));
            camera.transform.SetParent(start.transform, false);
            Inspector.Set(start, "_camera", camera.GetComponent<Camera>());
            Inspector.Set(start, "_wokSpawnPosition", spawn);
            Inspector.Set(start, "_startYOffset", 1f);
            // The linear curve maps 0 to 0 and 1 to 1, so the drop to the table moves evenly over
            // its 0.5 seconds.
            Inspector.Set(start, "_dropToTableCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
            Inspector.Set(start, "_durationToTable", 0.5f);
            Inspector.Set(start, "_wokFallEffectPrefab", new GameObject("WokFallEffect", typeof(ParticleSystem)));
            var libra = new GameObject("Libra").AddComponent<Libra>();
            libra.transform.SetParent(start.transform, false);
            var display = libra.gameObject.AddComponent<LibraDisplay>();
            // The display gets two zones: one on the libra object itself and one on a separate
            // "Orange" object left unparented.
            Inspector.Set(display, "_zones", new[] { libra.gameObject.AddComponent<LayoutElement>(), new GameObject("Orange").AddComponent<LayoutElement>() });
            Inspector.Set(libra, "_libraDisplay", display);
            Inspector.Set(start, "_libra", libra);
            return start.gameObject;
        }));
    }
}
