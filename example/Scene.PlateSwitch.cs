/*
 * Wires the input controller and the plate switch screen. Press and release on an image tap area
 * reach the screen's handlers through EventTrigger entries made by Trigger. The RollButton next
 * button gets a label, a face and an ad icon, plus three look objects. The tutorial hints and the
 * hold-to-pour image are children of the screen.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The player's input and the plate switch screen: a tap area whose press and release reach
    /// the screen's handlers, the next button with its looks, and the tutorial hints.
    /// </summary>
    private static void PartPlateSwitch()
    {
        new GameObject("InputController").AddComponent<InputController>();
        var screen = Ui("ScreenPlateSwitch", null).AddComponent<ScreenPlateSwitch>();
        // The Image gives the EventTrigger a raycast target, so pointer events can reach it.
        var area = Ui("TapArea", screen.gameObject, typeof(Image)).AddComponent<EventTrigger>();
        area.triggers.Add(Trigger(EventTriggerType.PointerDown, screen.OnScreenTapHandler));
        area.triggers.Add(Trigger(EventTriggerType.PointerUp, screen.OnScreenUpHander));
        var next = Ui("NextButton", screen.gameObject, typeof(Image)).AddComponent<RollButton>();
        Inspector.Set(next, "visual", new CustomButton.ButtonVisual
        {
            visual = Ui("Label", next.gameObject, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>(),
            visual2 = Ui("Face", next.gameObject, typeof(Image)).GetComponent<Image>(),
            icon = Ui("AdIcon", next.gameObject, typeof(Image)).GetComponent<Image>(),
        });
        Inspector.Set(screen, "nextButton", next);
        Inspector.Set(screen, "holdtoPour", Ui("HoldToPour", screen.gameObject, typeof(Image)).GetComponent<Image>());
        Inspector.Set(screen, "_tapTutorial", Ui("TapTutorial", screen.gameObject, typeof(CanvasGroup)).GetComponent<CanvasGroup>());
        Inspector.Set(screen, "_holdTutorial", Ui("HoldTutorial", screen.gameObject, typeof(CanvasGroup)).GetComponent<CanvasGroup>());
        Inspector.Set(screen, "_holdFinger", (RectTransform)Ui("HoldFinger", screen.gameObject).transform);
        // Each look is a child of the next button, named after its own field.
        foreach (string look in new[] { "_activeButton", "_adsButton", "_inactiveButton" })
            Inspector.Set(screen, look, Ui(look, next.gameObject));
    }

    /// <summary>
    /// Wraps a parameterless handler in an entry for one event type. The listener drops the
    /// BaseEventData it receives, so the handler never sees the pointer data.
    /// </summary>
    private static EventTrigger.Entry Trigger(EventTriggerType type, System.Action handler)
    {
        var entry = new EventTrigger.Entry { eventID = type };
        entry.callback.AddListener(_ => handler());
        return entry;
    }
}
