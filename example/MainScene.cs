using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene "Main": the game's objects, as the scene file holds them in Unity. Each part of the
/// game adds its objects in a method Part* of its own file (Scene.*.cs); Build runs them by name.
/// </summary>
public static partial class MainSceneBuilder
{
    public static void Build()
    {
        foreach (MethodInfo part in typeof(MainSceneBuilder).GetMethods(BindingFlags.NonPublic | BindingFlags.Static)
            .Where(m => m.Name.StartsWith("Part")).OrderBy(m => m.Name))
            part.Invoke(null, null);
    }

    private static void PartCamera()
    {
        new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
    }
}
