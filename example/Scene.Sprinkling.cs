/*
 * PartSprinkling adds the scene objects the sprinkling asks for: the administrator, the sound
 * manager, the timer and an EffectSpawn marker found by tag. SprinklingParts builds the
 * sprinkling's assets. Spice makes a shaker prefab with a nozzle and sprinkle settings, and Phase
 * makes the phase prefab with one place per Rolls entry. Data bundles two common spices and one
 * reward spice into a SprinklingPhaseData, and each Spice call builds a new asset.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class MainSceneBuilder
{
    /// <summary>The sprinkling's scene parts: the keepers it asks (settings, sounds, the clock) and where the stars show.</summary>
    private static void PartSprinkling()
    {
        new GameObject("Administrator").AddComponent<Administrator>();
        new GameObject("SoundManager").AddComponent<SoundManager>();
        new GameObject("Timer").AddComponent<Timer>();
        // Unity throws when assigning a tag that is not defined in the project, so "efSpawn" must
        // exist there.
        new GameObject("EffectSpawn") { tag = "efSpawn" };
    }
}

/// <summary>
/// The sprinkling's assets: the spices (a shaker that sprinkles while on) and the phase, a place on
/// each of the two rolls of the plate with its slice, and where each spice is put back.
/// </summary>
public static class SprinklingParts
{
    /// <summary>
    /// Phase creates one place per entry, 3 units apart along x.
    /// </summary>
    public static readonly Vector3[] Rolls = { new Vector3(-1.5f, 0f, 0f), new Vector3(1.5f, 0f, 0f) };

    /// <summary>
    /// The nozzle child is the sprinkle spawn point. Every shake spawns three copies of the single
    /// "Sprinkle" template within a 0.2 radius, tinted with the given color.
    /// </summary>
    public static GameObject Spice(string name, Color color) => Engine.BuildAsset(() =>
    {
        var spice = new GameObject(name).AddComponent<SlicedSpice>();
        var spawn = spice.gameObject.AddComponent<SpawnSprinkles>();
        var nozzle = new GameObject("Nozzle").transform;
        nozzle.SetParent(spice.transform, false);
        Inspector.Set(spawn, "sprinkles", new List<GameObject> { new GameObject("Sprinkle") });
        Inspector.Set(spawn, "sprinklesSpawnPosition", nozzle);
        Inspector.Set(spawn, "sprinklesForShake", 3);
        Inspector.Set(spawn, "sprinkleRadius", 0.2f);
        Inspector.Set(spawn, "_sprinklesColor", color);
        Inspector.Set(spice, "spawnSprinkles", spawn);
        return spice.gameObject;
    });

    public static GameObject Phase() => Engine.BuildAsset(() =>
    {
        var phase = new GameObject(nameof(SprinklingPhase)).AddComponent<SprinklingPhase>();
        phase.gameObject.AddComponent<SprinklingOrder>();
        var flavoring = phase.gameObject.AddComponent<Flavoring>();
        var places = new List<GameObject>();
        // Worked through, i = 0 puts the place at (-1.5, 0, 0) and its home at (-1.5, 0, -4), and
        // i = 1 gives (1.5, 0, 0) and (1.5, 0, -4). The home formula only matches Rolls for these
        // two entries.
        for (int i = 0; i < Rolls.Length; i++)
        {
            // NameToLayer returns -1 for an undefined layer, so "Roll", and "RollSlice" below,
            // must exist in the project's layers.
            var place = new GameObject("Place" + i, typeof(BoxCollider)) { layer = LayerMask.NameToLayer("Roll") };
            place.transform.SetParent(phase.transform, false);
            // This is a world position set after parenting, so it equals Rolls[i] wherever the
            // phase stands.
            place.transform.position = Rolls[i];
            place.GetComponent<BoxCollider>().size = new Vector3(1.5f, 0.5f, 1.5f);
            var slice = new GameObject("Slice" + i, typeof(BoxCollider)) { layer = LayerMask.NameToLayer("RollSlice") };
            slice.transform.SetParent(place.transform, false);
            var home = new GameObject("Home" + i).transform;
            home.SetParent(phase.transform, false);
            home.position = new Vector3(-1.5f + 3f * i, 0f, -4f);
            // Each place gets a SlicedSpicesPlace that points to the place itself, its home and
            // its slice.
            var slp = place.AddComponent<SlicedSpicesPlace>();
            slp.rollPos = place.transform;
            slp.localSpicesPlace = home;
            slp.slicedSpiceParticlePos = slice.transform;
            places.Add(place);
        }
        var rewardPlace = new GameObject("RewardPlace").transform;
        rewardPlace.SetParent(phase.transform, false);
        var stars = new GameObject("Stars");
        // The stars effect object starts inactive.
        stars.SetActive(false);
        var sprinkles = new GameObject("Sprinkles", typeof(ParticleSystem), typeof(ParticleSystemRenderer));
        sprinkles.GetComponent<ParticleSystemRenderer>().sharedMaterial = new Material((Shader)null);
        Inspector.Set(flavoring, "defaultFlavorings", places);
        // The list of common spice places starts empty.
        Inspector.Set(flavoring, "commonSpicesPlace", new List<Transform>());
        Inspector.Set(flavoring, "rewardSpicePlace", rewardPlace);
        Inspector.Set(flavoring, "starsVFX", stars);
        Inspector.Set(flavoring, "_sprinklesParticlePrefab", sprinkles.GetComponent<ParticleSystem>());
        Inspector.Set(phase, "flavoring", flavoring);
        return phase.gameObject;
    });

    /// <summary>The level's sprinkling step, as its asset holds it.</summary>
    public static SprinklingPhaseData Data()
    {
        var data = ScriptableObject.CreateInstance<SprinklingPhaseData>();
        // The two common spices sprinkle white and green, and the reward spice sprinkles yellow.
        Inspector.Set(data, "commonSpice", new List<GameObject> { Spice("Sesame", Color.white), Spice("Nori", Color.green) });
        Inspector.Set(data, "specialRewardSpice", Spice("Gold", Color.yellow));
        return data;
    }
}
