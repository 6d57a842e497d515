using UnityEngine;

/// <summary>
/// Hands out the game's UIs: the one of its type in the scene.
/// </summary>
public static class UIModule
{
    public static T GetUi<T>(UIType type) where T : Component
    {
        return Object.FindObjectOfType<T>();
    }
}
