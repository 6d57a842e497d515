/*
 * Adds the haptics setup, the LevelsController and a ScreenStartSlice placed under the existing
 * UIScreens object, which PartScreens puts on the canvas. It appends that screen to the START_GAME
 * composition, so PartScreens must have run first. A Chef object and a raised WarningSign are
 * added at the end.
 */
using MoreMountains.NiceVibrations;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainSceneBuilder
{
    /// <summary>The haptics manager, the level store, the start screen (START_GAME) with its switches, a warning sign and an animated object that plays sounds.</summary>
    private static void PartSettings()
    {
        var haptics = new GameObject("VibrationInitiator").AddComponent<VibrationInitiator>();
        Inspector.Set(haptics, "isActive", true);
        Inspector.Set(haptics, "isOnIosEnabled", true);
        Inspector.Set(haptics, "_hapticType", HapticTypes.LightImpact);
        // The u suffix matches these fields' unsigned type.
        Inspector.Set(haptics, "_x1IosFrameDelay", 200u);
        Inspector.Set(haptics, "_x2IosFrameDelay", 100u);
        new GameObject("LevelsController").AddComponent<LevelsController>();

        var screens = Object.FindObjectOfType<UIScreens>();
        var screen = Ui("ScreenStartSlice", screens.gameObject).AddComponent<ScreenStartSlice>();
        Inspector.Set(screen, "holdToStart", (RectTransform)Ui("HoldToStart", screen.gameObject).transform);
        Inspector.Set(screen, "settings", (RectTransform)Ui("Settings", screen.gameObject).transform);
        // The settings panel is stored first and then read back so that it starts hidden.
        Inspector.Get<RectTransform>(screen, "settings").gameObject.SetActive(false);
        // The text is added as a TextMeshProUGUI but stored through its TMP_Text base type.
        Inspector.Set(screen, "levelNumberText", Ui("LevelNumber", screen.gameObject, typeof(TextMeshProUGUI)).GetComponent<TMP_Text>());
        foreach (string field in new[] { "holdToStartButton", "settingsButton", "soundButton", "vibrationButton" })
            Inspector.Set(screen, field, Ui(field, screen.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>());
        foreach (string field in new[] { "soundButtonOff", "vibrationButtonOff" })
            Inspector.Set(screen, field, Ui(field, screen.gameObject, typeof(Image)).GetComponent<Image>());
        // Find returns null if no START_GAME composition exists, which would make the Add call
        // throw.
        screens.compositions.Find(c => c.type == TypeScreen.START_GAME).elements.Add(new UIScreens.CompositionScreen.Element { acitve = true, element = screen });

        new GameObject("Chef").AddComponent<AnimationSound>();

        var sign = new GameObject("WarningSign").AddComponent<WarningSign>();
        // The sign sits 40 units above the origin, with its own transform as the one it moves and
        // a roll detection distance of 2.
        sign.transform.position = new Vector3(0, 40, 0);
        Inspector.Set(sign, "signTransform", sign.transform);
        Inspector.Set(sign, "detectRollDistance", 2f);
    }
}
