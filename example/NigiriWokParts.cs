using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The assets of the nigiri and wok parts, as the project holds them in Unity: the rice link shape
/// and its data, the extruder, and the wok with its transformer.
/// </summary>
public static class NigiriWokParts
{
    /// <summary>A rice link 0.5 thick: a link a step (0.1) long, at most 10 to a tube.</summary>
    public static ExtruderShapeData RiceShapeData()
    {
        var shape = Engine.BuildAsset(() =>
        {
            var link = new GameObject("RiceLink", typeof(MeshRenderer)).AddComponent<ExtruderShape>();
            link.GetComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "Rice" };
            link.collisionShape = new GameObject("Collision").transform;
            link.collisionShape.SetParent(link.transform, false);
            link.collisionShape.localPosition = new Vector3(0.5f, 0.5f, 0.1f);
            link.step = 0.1f;
            link.counts = 10;
            link.lagDeleted = 0.15f;
            link.fallingSpeed = 10;
            link.xz = 0.5f;
            return link;
        });
        var data = ScriptableObject.CreateInstance<ExtruderShapeData>();
        data.shapes = new List<GameObject> { shape.gameObject };
        data._hotPlateMaterial = new Material((Shader)null) { name = "HotPlate" };
        return data;
    }

    /// <summary>The nozzle of the nigiri machine, with the cap it leaves where a tube is trimmed.</summary>
    public static Extruder Extruder(ExtruderShapeData data)
    {
        var extruder = new GameObject("Extruder").AddComponent<Extruder>();
        extruder.shapeData = data;
        extruder.endPrefab = Engine.BuildAsset(() => new GameObject("RiceEnd"));
        return extruder;
    }

    /// <summary>
    /// A wok whose transformer starts disabled (LaunchTransformer enables it): two borders, each
    /// turned by a WokIK bone, and two caps.
    /// </summary>
    public static WokTransformer WokTransformer()
    {
        WokTransformer transformer = null;
        Engine.Build(() =>
        {
            var wok = new GameObject("Wok");
            var center = Child(wok, "CenterPoint");
            var borders = new WokIK[2];
            for (int i = 0; i < borders.Length; i++)
            {
                borders[i] = Child(wok, "Border" + i).AddComponent<WokIK>();
                var target = Child(borders[i].gameObject, "Target").transform;
                target.localRotation = Quaternion.Euler(0f, 0f, 80f);
                borders[i].bones = new List<WokIK.WokContainer>
                {
                    new WokIK.WokContainer { bone = Child(borders[i].gameObject, "Bone").transform, boneTarget = target }
                };
            }
            transformer = wok.AddComponent<WokTransformer>();
            Inspector.Set(transformer, "_centerPoint", center.transform);
            Inspector.Set(transformer, "_wokBordersIK", borders);
            Inspector.Set(transformer, "_rotatePositions", new[] { Child(wok, "Cap0").transform, Child(wok, "Cap1").transform });
            transformer.collectBagPosition = Child(wok, "CollectBag").transform;
            transformer.enabled = false;
        });
        return transformer;
    }

    /// <summary>A wok to serve in: its body, its cap (under a lid holder) and one food inside.</summary>
    public static GameObject WokDish() => Engine.BuildAsset(() =>
    {
        var dish = new GameObject("WokDish", typeof(Animator), typeof(MeshRenderer));
        var wok = dish.AddComponent<Wok>();
        Inspector.Set(wok, "boundingBoxMR", Child(dish, "WokMesh").AddComponent<MeshRenderer>());
        Inspector.Set(wok, "_wokCapMesh", Child(Child(dish, "Lid"), "WokCap"));
        var food = Child(dish, "Noodles");
        food.transform.localPosition = new Vector3(0f, 0.4f, 0f);
        food.AddComponent<PoolObject>().trails = food.AddComponent<TrailRenderer>();
        var kept = food.AddComponent<Rubbing.Food>();
        Inspector.Set(kept, "model", Child(food, "Model").transform);
        Child(food, "Model").AddComponent<MeshRenderer>().transform.SetParent(kept.transform.Find("Model"), false);
        Inspector.Set(kept, "cutPlane", Child(food, "CutPlane").transform);
        Inspector.Set(dish.AddComponent<Survivor>(), "firstPlateObject", Child(dish, "FirstPlate"));
        Inspector.Set(wok, "_foodsInWok", new List<GameObject> { food });
        return dish;
    });

    /// <summary>The wok's start phase of a level: a wok dropped onto the table, and its libra's zones.</summary>
    public static WokSurvingStartPhaseData WokStart()
    {
        var phase = ScriptableObject.CreateInstance<WokSurvingStartPhaseData>();
        Inspector.Set(phase, "_dishPrefab", WokDish());
        Inspector.Set(phase, "_greenZone", 0.2f);
        Inspector.Set(phase, "_orangeZone", 0.3f);
        return phase;
    }

    /// <summary>The soup's serving start of a level: a wok made at the kettle's soup, dropped onto the table.</summary>
    public static SoupSurvingStartPhaseData SoupStart()
    {
        var phase = ScriptableObject.CreateInstance<SoupSurvingStartPhaseData>();
        Inspector.Set(phase, "_dishPrefab", WokDish());
        return phase;
    }

    /// <summary>
    /// The level's finish: its serving plate, and the client's order (noodles on the first two
    /// plates, rice on the second and third).
    /// </summary>
    public static void WokFinishLevel()
    {
        var finish = new GameObject("FinishLevel").AddComponent<LevelObject>();
        finish.transform.SetParent(LevelManager.Instance.levelObjectHolder, false);
        var finishPhase = new GameObject("WokSurvingFinish").AddComponent<WokSurvingFinishPhase>();
        Inspector.Set(finishPhase, "_camera", Child(finish.gameObject, "FinishView").AddComponent<Camera>());
        Inspector.Set(finishPhase, "_dishPlate", new GameObject("DishPlate").transform);
        Inspector.Set(finishPhase, "_wokSpawnPosition", new GameObject("FinishCamera").transform);
        Inspector.Set(finish, "wokFinishSurvingPhase", finishPhase);
        var noodles = new GameObject("Noodles", typeof(BoxCollider));
        var other = new GameObject("Rice");
        Survivors.Instance.OrderPhaseData.OrderPhase.FoodsOfPlates = new[] { new[] { noodles }, new[] { other, noodles }, new[] { other } };
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }
}
