using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers for the things a phase puts in the world.
/// </summary>
public static class PhaseItem
{
    /// <summary>
    /// Makes the effect of the given name, out of the given prefabs, at the given pose.
    /// </summary>
    public static GameObject CreateEffect(List<GameObject> effects, string name, Vector3 position, Quaternion rotation)
    {
        return Object.Instantiate(effects.Find(effect => effect.name == name), position, rotation);
    }

    public static GameObject CreateEffect(List<GameObject> effects, string name, Vector3 position)
    {
        return CreateEffect(effects, name, position, Quaternion.identity);
    }
}
