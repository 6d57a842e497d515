/*
 * Builds the fish-cleaning mechanic: an inventory item whose present prefab is a whole phase
 * hierarchy, with a Cleaner on a table wired to its centre, its flight curve, its cut effect, a
 * knife parent, and an animated fish and kitchen knife. A view on that table is given the
 * separately built Knife and Fish prefabs, and a FishCleaningPhase on the root points at the same
 * Cleaner. The Fish prefab is a world-space canvas with a tap image, two scales and three cut
 * layers. Tap drives one press and release on the screen point of the scene's Fish, then lets the
 * knife run.
 */
using System.Collections.Generic;
using FishCleaning;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The assets of the fish cleaning, as the project holds them in Unity: the mechanic item whose
/// prefab is the phase on its table, the fish with its scales and layers, and the knife.
/// </summary>
public static class FishCleaningParts
{
    public static Inventory.Mechanic Item()
    {
        var item = ScriptableObject.CreateInstance<Inventory.Mechanic>();
        item.name = "FishCleaning";
        item.type = MechanicIngredientType.FishCleaningPhase;
        // The item holds the phase root GameObject from Phase(), not one of its components.
        item.presentPrefab = Phase();
        return item;
    }

    public static GameObject Phase() => Engine.BuildAsset(() =>
    {
        var root = new GameObject("FishCleaningPhase");
        var table = Child(root, "Table");
        var cleaner = Child(table, "Cleaner").AddComponent<Cleaner>();
        Inspector.Set(cleaner, "centerPointTransform", Child(table, "Centre").transform);
        // The clean fish flies off the table along the way, out of the camera's view.
        var way = Child(table, "Way").AddComponent<BezierWay>();
        Inspector.Set(way, "bezier", new BezierBase { p1 = new Vector3(5f, 3f, 0f), p2 = new Vector3(30f, 0f, 0f) });
        Inspector.Set(cleaner, "bezierWay", way);
        Inspector.Set(cleaner, "squamaFlyingSpeed", 5f);
        Inspector.Set(cleaner, "cutFX", Child(table, "CutFx", true, typeof(ParticleSystem)));
        cleaner.knifeParent = Child(table, "KnifeParent").transform;
        // Both the fish and the kitchen knife take their animator fields from the very objects
        // just created with an Animator, so each pair refers to the same object.
        cleaner.Fish = Child(table, "CutFish", true, typeof(Animator));
        cleaner.FishAnimator = cleaner.Fish.GetComponent<Animator>();
        cleaner.Kitchenknife = Child(table, "Kitchenknife", true, typeof(Animator));
        cleaner.KitchenknifeAnimator = cleaner.Kitchenknife.GetComponent<Animator>();
        // The order canvas reuses the progress bar prefab that KettleNoodleParts builds.
        Inspector.Set(Child(table, "OrderCanvas").AddComponent<OrderCanvas>(), "phaseProgressBarPrefab", KettleNoodleParts.ProgressBar());
        var view = Child(table, "View").AddComponent<FishCleaningView>();
        Inspector.Set(view, "cleaner", cleaner);
        // These prefabs are separate builds, distinct from the CutFish and Kitchenknife children
        // placed on the table above.
        Inspector.Set(view, "knifePrefab", Knife());
        Inspector.Set(view, "fishPrefab", Fish());
        var phase = root.AddComponent<FishCleaningPhase>();
        Inspector.Set(phase, "_cleaner", cleaner);
        // The default item is a bare Inventory.Item with none of its fields set.
        Inspector.Set(phase, "_defaultItem", ScriptableObject.CreateInstance<Inventory.Item>());
        return root;
    });

    public static GameObject Knife() => Engine.BuildAsset(() =>
    {
        var root = new GameObject("Knife");
        Child(Child(root, "Blade"), "Squama_ 11", true, typeof(MeshRenderer));
        return root;
    });

    /// <summary>
    /// The fish: a tap area over its body (a canvas in the world, seen by the main camera), two
    /// scales and three layers to cut.
    /// </summary>
    public static GameObject Fish() => Engine.BuildAsset(() =>
    {
        // Canvas plus GraphicRaycaster lets UI raycasts reach the tap image laid over the body.
        var root = new GameObject("Fish", typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster));
        root.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        // The cast holds because RectTransform is among the components passed, so the child is
        // created with a RectTransform.
        var tap = (RectTransform)Child(root, "Tap", true, typeof(RectTransform), typeof(Image)).transform;
        tap.sizeDelta = new Vector2(4f, 4f);
        // Turning the 4 by 4 area 90 degrees about x moves it from the XY plane into the XZ plane,
        // lying flat over the fish.
        tap.localRotation = Quaternion.Euler(90f, 0f, 0f);
        var squama = Child(root, "Squama");
        for (int i = 0; i < 2; i++)
            Child(squama, "s" + i, true, typeof(MeshRenderer)).GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        var layers = new List<Fish.Layer>();
        for (int i = 0; i < 3; i++)
        {
            // Layer numbers run 1 to 3 while the child names run Layer0 to Layer2; the renderer
            // and target markers start inactive, the start marker active.
            layers.Add(new Fish.Layer
            {
                layer = i + 1,
                renderer = Child(root, "Layer" + i, false, typeof(MeshRenderer)).GetComponent<MeshRenderer>(),
                startKnifePosition = Child(root, "Start" + i, true, typeof(MeshRenderer)).transform,
                targetKnifePosition = Child(root, "Target" + i, false).transform,
                fxPosition = new List<Transform>()
            });
        }
        var fish = root.AddComponent<Fish>();
        fish.layers = layers;
        Inspector.Set(fish, "fishDrop", Child(root, "Drop"));
        Inspector.Set(fish, "fishLayout", Child(root, "Layout", false));
        Inspector.Set(fish, "dropFishAnimator", Child(root, "DropAnimator", true, typeof(Animator)).GetComponent<Animator>());
        Inspector.Set(fish, "layoutFishAnimator", Child(root, "LayoutAnimator", true, typeof(Animator)).GetComponent<Animator>());
        Inspector.Set(fish, "fxFishAmputation", Child(root, "Fx"));
        // The fish ends with no rotation and one unit up from where it started.
        Inspector.Set(fish, "fishData", new Fish.FishData { localRotation = Quaternion.identity, localEndPositionOffset = Vector3.up });
        return root;
    });

    /// <summary>A tap on the fish, and the frames until the knife has gone over the layer.</summary>
    public static void Tap()
    {
        // Uses the first Fish found and the main camera to turn its world position into a screen
        // point.
        var fish = Camera.main.WorldToScreenPoint(Object.FindObjectOfType<Fish>().transform.position);
        Input.SetMouse(fish, true);
        Engine.Step();
        Input.SetMouse(fish, false);
        // Press for one frame, release, then 120 frames for the knife to cross the layer.
        Engine.Step(120);
    }

    /// <summary>
    /// Children are active unless told otherwise; SetParent with false keeps the new child's local
    /// transform as created.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, bool active = true, params System.Type[] components)
    {
        var child = new GameObject(name, components);
        child.transform.SetParent(parent.transform, false);
        child.SetActive(active);
        return child;
    }
}
