using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The assets of the rolling, as the project holds them in Unity: the player's roll and its
/// multiplier, and a level of ingredient layers with its order, made into a rolling phase.
/// </summary>
public static class RollingParts
{
    /// <summary>The rolling phase of a level whose layers lie along z, each 4 long, one after another.</summary>
    public static RollingPhaseData Phase(params ComplexSurface.IngredientTypes[] layers)
    {
        var phase = ScriptableObject.CreateInstance<RollingPhaseData>();
        Inspector.Set(phase, "_levelPrefab", Level(layers));
        Inspector.Set(phase, "_rollSkinPrefab", Engine.BuildAsset(() => new GameObject("RollSkin", typeof(MeshRenderer))));
        Inspector.Set(phase, "_haveOrder", true);
        Inspector.Set(phase, "_goodIngredients", new List<RollingPhaseData.GoodIngredient>());
        Inspector.Set(phase, "_badIngredients", new List<ComplexSurface.IngredientTypes> { ComplexSurface.IngredientTypes.Matcha });
        // The knife cuts the rolled roll four times.
        var path = new KnifeCutPath();
        Inspector.Set(path, "_sticks", new[] { new KnifeCutPath.Stick(), new KnifeCutPath.Stick(), new KnifeCutPath.Stick(), new KnifeCutPath.Stick() });
        Inspector.Set(phase, "_knifeCutPath", path);
        return phase;
    }

    public static GameObject Level(ComplexSurface.IngredientTypes[] layers) => Engine.BuildAsset(() =>
    {
        var level = new GameObject("RollingLevel").AddComponent<Phases.Rolling.RollingLevelObject>();
        Child(level.gameObject, "Cover");
        var rolling = Child(level.gameObject, "RollingPhase").AddComponent<Phases.Rolling.RollingPhase>();
        var icon = Child(rolling.gameObject, "CircleIcon");
        icon.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "Rolling" };
        Inspector.Set(rolling.gameObject.AddComponent<Phases.Game.BasePhase>(), "circleIcon", icon);
        Inspector.Set(rolling, "_playerRollPrefab", PlayerRoll());
        Inspector.Set(rolling, "_xSystemPrefab", Engine.BuildAsset(() =>
        {
            var xSystem = new GameObject("XSystem").AddComponent<XSystem>();
            Inspector.Set(xSystem, "stages", new List<IXSystemStage> { new Speed0(), new Speed1(), new Speed2(), new Speed3() });
            return xSystem;
        }));
        Inspector.Set(rolling, "_phaseProgressBarPrefab", KettleNoodleParts.ProgressBar());
        Child(level.gameObject, "RollOrder").AddComponent<RollOrder>();
        Child(level.gameObject, "Finish").AddComponent<FinishLine>();
        var start = Child(level.gameObject, "RollStart").transform;
        start.localPosition = new Vector3(0f, 0.3f, 2.5f);
        Inspector.Set(level, "rollStart", start);
        Inspector.Set(level, "startRollingStorage", Child(level.gameObject, "Storage").AddComponent<RollStorage>());
        Child(level.gameObject, "SlicingSystem").AddComponent<SlicingSystem>();
        CutPhase(level.gameObject);
        for (int i = 0; i < layers.Length; i++)
            Layer(level.gameObject, layers[i], -4f * i);
        // The plane the roll is held to, its top 0.3 above the layers.
        var plane = Child(level.gameObject, "RollPlane");
        plane.layer = LayerMask.NameToLayer("PlaneForm");
        plane.AddComponent<BoxCollider>().size = new Vector3(20f, 0.6f, 40f);
        return level.gameObject;
    });

    /// <summary>A layer of an ingredient, a flat strip from z + 2 down to z - 2, with its collider.</summary>
    private static void Layer(GameObject level, ComplexSurface.IngredientTypes type, float z)
    {
        var layer = Child(level, type + "Layer");
        layer.transform.localPosition = new Vector3(0f, 0f, z);
        layer.AddComponent<BoxCollider>().size = new Vector3(1f, 0.1f, 4f);
        var surface = layer.AddComponent<ComplexSurface>();
        Inspector.Set(surface, "_ingredientType", type);
        Inspector.Set(surface, "isBad", type == ComplexSurface.IngredientTypes.Matcha);
        Inspector.Set(surface, "clip", new Vector2(0f, 1f));
        var strip = Child(layer, "Strip");
        var mesh = new Mesh { vertices = new[] { new Vector3(-0.5f, 0f, -2f), new Vector3(0.5f, 0f, -2f), new Vector3(-0.5f, 1f, 2f), new Vector3(0.5f, 1f, 2f) }, triangles = new[] { 0, 2, 1, 1, 2, 3 } };
        strip.AddComponent<MeshFilter>().sharedMesh = mesh;
        strip.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = type.ToString() };
    }

    /// <summary>The cutting board of the level, off until the cutting: its knife with the knife's parts, its stroke 0.3 s.</summary>
    private static void CutPhase(GameObject level)
    {
        var phase = Child(level, "CutPhase");
        var knife = Child(phase, "PlayerKnife").AddComponent<PlayerKnife>();
        Inspector.Set(knife, "knifeRoot", Child(knife.gameObject, "KnifeRoot").transform);
        Inspector.Set(knife, "animator", Child(knife.gameObject, "Blade").AddComponent<Animator>());
        foreach (var field in new[] { "knifeOrgin", "placeOrgin", "cameraPivot" })
            Inspector.Set(knife, field, Child(knife.gameObject, field).transform);
        Inspector.Set(knife, "duration", 0.3f);
        Inspector.Set(phase.AddComponent<CutPhase>(), "playerKnifePrefab", knife);
        phase.SetActive(false);
    }

    /// <summary>The level's cutting phase.</summary>
    public static CutPhaseData Cutting() => ScriptableObject.CreateInstance<CutPhaseData>();

    /// <summary>The player's roll: it rolls on a rigidbody, turns with its animator and grows a roll from the roll prefab.</summary>
    public static PlayerRoll PlayerRoll() => Engine.BuildAsset(() =>
    {
        var player = new GameObject("PlayerRoll", typeof(Rigidbody));
        player.GetComponent<Rigidbody>().useGravity = false;
        var playerRoll = player.AddComponent<PlayerRoll>();
        Inspector.Set(player.AddComponent<Assets.Scripts.Surfaces.RollMover>(), "movementConstraintLayer", (LayerMask)LayerMask.GetMask("PlaneForm"));
        var animation = Child(player, "Animation").AddComponent<RollAnimation>();
        Inspector.Set(animation, "animator", animation.gameObject.AddComponent<Animator>());
        // Off while rolling; under the knife it carries the roll on between the cuts.
        var velocity = player.AddComponent<RollVelocityController>();
        Inspector.Set(velocity, "velocity", new Vector3(0.5f, 0f, 0f));
        velocity.enabled = false;
        Inspector.Set(playerRoll, "rollPrefab", Roll());
        Inspector.Set(playerRoll, "innerIngraident", Engine.BuildAsset(() => new GameObject("InnerIngradient").AddComponent<Ingradient>().gameObject));
        return playerRoll;
    });

    private static GameObject Roll() => Engine.BuildAsset(() =>
    {
        var roll = new GameObject("Roll").AddComponent<Roll>();
        // The roll's axis, along which the knife cuts it, is its right: turned onto the player's forward, which the mover keeps across the way it rolls.
        roll.transform.localRotation = Quaternion.Euler(0f, -90f, 0f);
        roll.gameObject.AddComponent<BoxCollider>();
        var root = Child(roll.gameObject, "Root");
        root.transform.localScale = Vector3.one * 0.6f;
        Child(root, "LightBlocker");
        // A piece cut from the roll is a roll of its own (still: only the player's roll rolls), and
        // carries its sauce drop to the dish.
        root.AddComponent<Roll>().enabled = false;
        var sauce = Child(root, "Sauce");
        sauce.AddComponent<Mover>();
        Inspector.Set(sauce.AddComponent<Souce>(), "_moveDuration", 0.5f);
        Inspector.Set(sauce.GetComponent<Souce>(), "_dropEffect", new GameObject("SauceSplash"));
        Inspector.Set(roll, "root", root.transform);
        Inspector.Set(roll, "layerThickness", 0.1f);
        foreach (var field in new[] { "moisture", "breakTrail", "speedTrail", "slap" })
            Inspector.Set(roll, field, Child(roll.gameObject, field).AddComponent<ParticleSystem>());
        return roll.gameObject;
    });

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }
}
