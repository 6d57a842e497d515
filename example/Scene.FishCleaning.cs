using UnityEngine;
using UnityEngine.UI;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The order's manager, and the tutorial's glow with its icon (off until a phase shows it).
    /// </summary>
    private static void PartFishCleaning()
    {
        new GameObject("OrderManager").AddComponent<OrderManager>();
        var tutorial = new GameObject("TutorialManager").AddComponent<TutorialManager>();
        var glow = new GameObject("Glow");
        glow.SetActive(false);
        Inspector.Set(tutorial, "glow", glow);
        Inspector.Set(tutorial, "glowIcon", glow.AddComponent<Image>());
    }
}
