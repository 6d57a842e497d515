/*
 * Builds the scene objects and assets for the nigiri phases. PartNigiriPhases adds the
 * GameSettings with the nigiri world, puts the in-game canvas on the GameStatics already in the
 * scene, and adds the stop sound. NigiriParts makes the world, level and serving assets, and Data
 * pairs the level and the serving with one rice shape. Every child object is placed through Child,
 * so each position given is local to its parent. PartNigiriPhases looks GameStatics up rather than
 * creating it, so that component must be in the scene before it runs.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The nigiri phases' scene parts: the settings with the nigiri world, the in-game canvas the
    /// progress bar goes on, and the sound of the stop.
    /// </summary>
    private static void PartNigiriPhases()
    {
        var settings = new GameObject("GameSettings").AddComponent<GameSettings>();
        Inspector.Set(settings, "worldPrefab", NigiriParts.World());
        // FindObjectOfType returns null when no GameStatics exists yet, so the part that creates
        // GameStatics has to run first.
        Inspector.Set(Object.FindObjectOfType<GameStatics>(), "inGameCanvas", new GameObject("InGameCanvas", typeof(RectTransform)).transform);
        var sounds = new GameObject("AudioEffectPlayer", typeof(AudioSource)).AddComponent<AudioEffectPlayer>();
        // The stop sound plays through the AudioSource made together with the player's object, the
        // same object the component sits on.
        Inspector.Set(sounds, "stopFX", sounds.GetComponent<AudioSource>());
    }
}

/// <summary>
/// The nigiri's assets: the world with its machine (the nozzle runs on from z 0.2 along +z), the
/// level with a plate from z 0.5 to 1.5 whose two zones the rice may cover, and the serving.
/// </summary>
public static class NigiriParts
{
    public static GameObject World() => Engine.BuildAsset(() =>
    {
        var phase = new GameObject("NigiriWorld").AddComponent<NigiriPhase>();
        // The machine sits one unit up and 0.2 forward of the world's origin. Its extruder is
        // parented with local values kept, so it sits at the machine's origin.
        var machine = Child(phase.gameObject, "ExtruderMachine", new Vector3(0f, 1f, 0.2f)).AddComponent<ExtruderMachine>();
        machine.extruder = NigiriWokParts.Extruder(null);
        machine.extruder.transform.SetParent(machine.transform, false);
        // tubeDown rises linearly from 0 to 1 over one unit of time while tubeBounce falls from 1
        // to 0; at time 0.5 both are 0.5.
        machine.tubeDown = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        machine.tubeBounce = AnimationCurve.Linear(0f, 1f, 1f, 0f);
        Inspector.Set(machine, "machineAnimator", machine.gameObject.AddComponent<Animator>());
        Inspector.Set(machine, "extruderParticleSystem", machine.gameObject.AddComponent<ParticleSystem>());
        // A single hose joint at the machine's origin, with factor 1 and a 30 degree target angle.
        var joint = new ExtruderMachine.TubeJoint { transform = Child(machine.gameObject, "Hose", Vector3.zero).transform, factor = 1f, targetAngle = 30f };
        Inspector.Set(machine, "tubeJoints", new System.Collections.Generic.List<ExtruderMachine.TubeJoint> { joint });
        phase.extruderMachine = machine;
        Inspector.Set(phase, "_effectSpawnPoint", Child(phase.gameObject, "EffectSpawn", Vector3.zero).transform);
        Inspector.Set(phase, "_effectCreatePoint", Child(phase.gameObject, "EffectCreate", Vector3.zero).transform);
        var bar = new GameObject("PhaseProgressBar", typeof(RectTransform)).AddComponent<PhaseProgressBar>();
        Inspector.Set(bar, "_progressImage", Child(bar.gameObject, "Fill", Vector3.zero).AddComponent<Image>());
        // The bar is handed over as a prefab rather than placed in the world.
        Inspector.Set(phase, "_phaseProgressBarPrefab", bar);
        return phase.gameObject;
    });

    public static GameObject Level() => Engine.BuildAsset(() =>
    {
        var level = new GameObject("NigiriLevel").AddComponent<NigiriLevel>();
        // The finish line stands two units forward, with a length of 2.
        Child(level.gameObject, "FinishLine", new Vector3(0f, 0f, 2f)).AddComponent<FinishLine>().finishLength = 2f;
        Plate(level.gameObject);
        var slider = Child(level.gameObject, "Slider", Vector3.zero).AddComponent<UISlider>();
        Inspector.Set(slider, "slider", slider.gameObject.AddComponent<Slider>());
        // The judge area from 0.5 to 1.5 matches the plate's span along z set up in Plate.
        slider.m_JudgeArea = new Vector2(0.5f, 1.5f);
        slider.gameObject.SetActive(false);
        level.uiSlider = slider;
        // The barrier stands 2 units to the side, at the plate's middle depth of z 1.
        level.swingingBarrier = Child(level.gameObject, "Barrier", new Vector3(2f, 0f, 1f)).AddComponent<SwingingBarrier>();
        Inspector.Set(level.swingingBarrier, "perfectFX", level.swingingBarrier.gameObject.AddComponent<ParticleSystem>());
        return level.gameObject;
    });

    /// <summary>A plate from z 0.5 to 1.5 under the nozzle's way, its zones the halves nearer and farther.</summary>
    private static NigiriPlate Plate(GameObject parent)
    {
        var plate = Child(parent, "Plate", new Vector3(0f, 0f, 1f)).AddComponent<NigiriPlate>();
        // A 1 by 0.2 by 1 collider centred at z 1 spans z 0.5 to 1.5.
        plate.gameObject.AddComponent<BoxCollider>().size = new Vector3(1f, 0.2f, 1f);
        plate.gameObject.AddComponent<MeshRenderer>();
        // Each zone is 0.5 deep. The first is centred at z 0.75 and covers 0.5 to 1.0; the second
        // is centred at 1.25 and covers 1.0 to 1.5. Both are 1 wide and run from y 0.5 to 1.5.
        plate.boundaries = new System.Collections.Generic.List<Bounds> { new Bounds(new Vector3(0f, 1f, 0.75f), new Vector3(1f, 1f, 0.5f)), new Bounds(new Vector3(0f, 1f, 1.25f), new Vector3(1f, 1f, 0.5f)) };
        return plate;
    }

    public static NigiriSurvingPhase Serving() => Engine.BuildAsset(() =>
    {
        var phase = new GameObject(nameof(NigiriSurvingPhase)).AddComponent<NigiriSurvingPhase>();
        Inspector.Set(phase, "eyeAnchor", Child(phase.gameObject, "Eye", Vector3.zero).AddComponent<Camera>());
        var plates = Child(phase.gameObject, "Plates", Vector3.zero);
        // The plate goes under a Plates holder, and the phase's plate field takes the holder, not
        // the plate itself.
        Plate(plates);
        Inspector.Set(phase, "plate", plates);
        Inspector.Set(phase, "orign", Child(phase.gameObject, "Origin", Vector3.zero).transform);
        var sauce = new GameObject("SauceBox").AddComponent<SouceSurving>();
        // The sauce box starts with an empty sauce array.
        Inspector.Set(sauce, "_souces", new Souce[0]);
        Inspector.Set(phase, "prefabBox", sauce.gameObject);
        Inspector.Set(phase, "_nigirisMainObject", Child(phase.gameObject, "Nigiris", Vector3.zero));
        // Fills five fields, _nigirisSmallestPrefab through _nigirisBiggestPrefab, each with a
        // one-element array holding its own new object.
        foreach (string size in new[] { "Smallest", "Small", "Medium", "Big", "Biggest" })
            Inspector.Set(phase, $"_nigiris{size}Prefab", new[] { new GameObject("Nigiri" + size) });
        return phase;
    });

    /// <summary>The level's nigiri and serving steps, as their assets hold them, with one rice shape.</summary>
    public static (NigiriPhaseData, NigiriSurvingPhaseData) Data()
    {
        // The same shape instance goes to both steps, so a change made through one shows in the
        // other.
        var shape = NigiriWokParts.RiceShapeData();
        var nigiri = ScriptableObject.CreateInstance<NigiriPhaseData>();
        Inspector.Set(nigiri, "level", Level());
        Inspector.Set(nigiri, "_shapeData", shape);
        var serving = ScriptableObject.CreateInstance<NigiriSurvingPhaseData>();
        Inspector.Set(serving, "nigiriSliceSurvingPhase", Serving());
        Inspector.Set(serving, "fishShapeData", shape);
        return (nigiri, serving);
    }

    /// <summary>
    /// Parents with worldPositionStays false and then sets the local position, so the position
    /// given is relative to the parent.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, Vector3 position)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = position;
        return child;
    }
}
