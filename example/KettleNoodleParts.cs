using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The assets of the kettle and noodle parts, as the project holds them in Unity: the kettle, its
/// water effect and soup data, the phase progress bar, the noodle machine and its button.
/// </summary>
public static class KettleNoodleParts
{
    /// <summary>The water effect: Kettle looks up its four sides by name.</summary>
    public static GameObject WaterEffect() => Engine.BuildAsset(() =>
    {
        var water = new GameObject("Water");
        foreach (var side in new[] { "back", "front", "left", "right" })
            new GameObject(side, typeof(ParticleSystem)).transform.SetParent(water.transform, false);
        return water;
    });

    public static SoupSubstanceData Soup(GameObject water, float maxOverheatFill = 0.9f)
    {
        var soup = ScriptableObject.CreateInstance<SoupSubstanceData>();
        soup.time = 2f;
        soup.MAX_OVERHEAT_FILL = maxOverheatFill;
        soup.substanceInstance[EffectType.WaterParticle] = water;
        return soup;
    }

    /// <summary>A kettle that tilts to pour and fills its soup while the player holds.</summary>
    public static GameObject Kettle(SoupSubstanceData soup, GameObject water) => Engine.BuildAsset(() =>
    {
        var kettle = new GameObject("Kettle", typeof(Mover));
        var pivot = Child(kettle, "WaterPivot");
        var k = kettle.AddComponent<Kettle>();
        Inspector.Set(k, "waterPS", water);
        Inspector.Set(k, "waterPSPivot", pivot.transform);
        Inspector.Set(k, "idleRotation", new Vector3(0f, 0f, 60f));
        Inspector.Set(k, "timeOfRotate", 0.3f);
        Inspector.Set(k, "fillSpeed", 0.6f);
        var soupPS = Child(kettle, "SoupPS").AddComponent<ParticleSystem>();
        for (int i = 0; i < 4; i++)
            Child(soupPS.gameObject, "Layer" + i).AddComponent<ParticleSystem>();
        var soupFill = Child(kettle, "Soup").AddComponent<SoupFill>();
        Inspector.Set(soupFill, "soupPS", soupPS);
        Inspector.Set(soupFill, "soupSubstanceData", soup);
        Child(kettle, "PourArea").AddComponent<WaterCollision>();
        return kettle;
    });

    public static PhaseProgressBar ProgressBar() => Engine.BuildAsset(() =>
    {
        var bar = new GameObject("PhaseProgressBar", typeof(RectTransform)).AddComponent<PhaseProgressBar>();
        Inspector.Set(bar, "_progressImage", Child(bar.gameObject, "Fill").AddComponent<Image>());
        Inspector.Set(bar, "_borderSlider", Child(bar.gameObject, "Border").AddComponent<Slider>());
        Inspector.Set(bar, "_badSmileTransform", (RectTransform)Child(bar.gameObject, "BadSmile").AddComponent<Animator>().transform);
        Inspector.Set(bar, "_goodSmileTransform", (RectTransform)Child(bar.gameObject, "GoodSmile").AddComponent<Animator>().transform);
        bar.fillAmountText = Child(bar.gameObject, "FillAmount").AddComponent<Text>();
        bar.progressPhaseDescTxt = Child(bar.gameObject, "Description").AddComponent<Text>();
        return bar;
    });

    /// <summary>The kettle phase as KettlePhaseData prepares it.</summary>
    public static KettlePhase KettlePhase()
    {
        var water = WaterEffect();
        var soup = Soup(water);
        var phase = new GameObject(nameof(KettlePhase)).AddComponent<KettlePhase>();
        Inspector.Set(phase, "phaseProgressBarPrefab", ProgressBar());
        phase.SetKettle(Kettle(soup, water), soup);
        return phase;
    }

    /// <summary>The kettle phase of a level, as its asset holds it.</summary>
    public static KettlePhaseData KettlePhaseData()
    {
        var water = WaterEffect();
        var soup = Soup(water);
        var data = ScriptableObject.CreateInstance<KettlePhaseData>();
        Inspector.Set(data, "kettlePrefab", Kettle(soup, water));
        Inspector.Set(data, "soupSubstanceData", soup);
        Inspector.Set(data, "phaseProgressBarPrefab", ProgressBar());
        return data;
    }

    /// <summary>The noodle phase of a level: the default machine, with a noodle form.</summary>
    public static NoodlesPhaseData NoodlesPhaseData()
    {
        var data = ScriptableObject.CreateInstance<NoodlesPhaseData>();
        var form = ScriptableObject.CreateInstance<NoodleData>();
        form.segmentRadius = 0.1f;
        form.segmentLenght = 0.2f;
        Inspector.Set(data, "noodleForm", form);
        return data;
    }

    /// <summary>
    /// A noodle machine: a box of dough (the filler) over one extruder whose noodle is rendered
    /// as rings.
    /// </summary>
    public static NoodlesMachine NoodlesMachine() => Engine.BuildAsset(() =>
    {
        var machine = new GameObject("NoodlesMachine", typeof(MeshRenderer), typeof(ParticleSystem)).AddComponent<NoodlesMachine>();
        var dough = Child(machine.gameObject, "Dough");
        dough.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "Dough" };
        var filler = dough.AddComponent<LiquidSimulation>();
        Inspector.Set(filler, "fullFillAmount", 1f);
        Inspector.Set(filler, "speed", 5f);
        Inspector.Set(machine, "filler", filler);
        Inspector.Set(machine, "fuelConsumption", 50f);
        var extruder = Child(machine.gameObject, "Extruder").AddComponent<NoodleExtruder>();
        extruder.head = Child(extruder.gameObject, "Head").transform;
        extruder.chainPrefab = new GameObject("Chain", typeof(Rigidbody));
        var noodle = Child(machine.gameObject, "Noodle");
        noodle.AddComponent<MeshFilter>();
        noodle.AddComponent<MeshRenderer>();
        extruder.noodlePhysic = noodle.AddComponent<NoodlePhysic>();
        extruder.noodleRender = noodle.AddComponent<NoodleRender>();
        Inspector.Set(extruder.noodleRender, "noodlePhysic", extruder.noodlePhysic);
        return machine;
    });

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name, typeof(RectTransform));
        child.transform.SetParent(parent.transform, false);
        return child;
    }
}
