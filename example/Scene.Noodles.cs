/*
 * Adds the noodle button widget to the HUD, with a CustomButton on an Image child as its next
 * button, then deactivates the widget so it starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class MainSceneBuilder
{
    /// <summary>The HUD's noodle button, hidden until a noodle machine starts.</summary>
    private static void PartNoodlesButton()
    {
        var widget = new GameObject("WidgetNoodlesButton", typeof(RectTransform)).AddComponent<WidgetNoodlesButton>();
        var next = new GameObject("NextButton", typeof(RectTransform), typeof(Image));
        next.transform.SetParent(widget.transform, false);
        Inspector.Set(widget, "nextButton", next.AddComponent<CustomButton>());
        widget.gameObject.SetActive(false);
    }
}
