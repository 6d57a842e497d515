using UnityEngine;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The cutting's side of the scene: the player's controller with its knife controller.
    /// </summary>
    private static void PartCutting()
    {
        new GameObject("PlayerController").AddComponent<PlayerController>().gameObject.AddComponent<KnifeController>();
    }
}
