using UnityEngine;

/// <summary>
/// The scene's shared objects.
/// </summary>
public static class VariablesScene
{
    public static Camera MainCamera => Camera.main;
}
