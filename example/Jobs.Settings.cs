/*
 * Boots to the main scene, opens the start screen, and counts MMVibrationManager haptics before
 * and after each call, so a difference shows whether a vibration fired. It covers single haptics
 * by type, the repeating vibration at x2, and the warning sign's burst. An in-memory SoundEffect
 * named "TestSound" is played through AnimationSound, and SoundPlaying finds it by that name. The
 * sound and vibration switches are then turned off and back on. The job passes only if the repeat
 * gave more than one haptic, both saved switches end on, and no exceptions were logged.
 */
using System;
using MoreMountains.NiceVibrations;
using SaveSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

public static partial class Jobs
{
    /// <summary>Haptics by type, the repeating one and a warning's burst; a sound played by an animation; then the start screen's sound and vibration switches and what they saved.</summary>
    public static bool Settings()
    {
        Player.Boot().Fill(1f);
        if (!Player.RunUntilMain())
            return false;
        UIScreens.Instance.GoToScreen(TypeScreen.START_GAME, true);
        Engine.Step();

        var haptics = VibrationInitiator.Instance;
        foreach (var type in new[] { HapticTypes.Success, HapticTypes.Error, HapticTypes.MediumImpact, HapticTypes.Warning })
        {
            int before = MMVibrationManager.HapticCount;
            haptics.VibrateByType(type);
            Console.WriteLine($"VibrateByType {type}: {(MMVibrationManager.HapticCount > before ? "haptic " + MMVibrationManager.LastHaptic : "nothing")}");
        }
        int count = MMVibrationManager.HapticCount;
        haptics.UpdateVibrationByX(2);
        Engine.Step(60);
        haptics.StopVibration();
        // Only haptics between the start and StopVibration count as repeats; the next 60 frames
        // measure any that arrive after the stop.
        int repeated = MMVibrationManager.HapticCount - count;
        Engine.Step(60);
        Console.WriteLine($"repeating at x2 for 1 s: {repeated} haptics {MMVibrationManager.LastHaptic}; after the stop: {MMVibrationManager.HapticCount - count - repeated}");
        count = MMVibrationManager.HapticCount;
        // Haptics are counted over the 60 frames with the sign placed at this spot.
        GameObject.Find("WarningSign").transform.position = new Vector3(0, 12.5f, 0);
        Engine.Step(60);
        haptics.StopVibration();
        Console.WriteLine($"warning sign near the roll for 1 s: {MMVibrationManager.HapticCount - count} haptics, the last {MMVibrationManager.LastHaptic}");

        var effect = ScriptableObject.CreateInstance<SoundEffect>();
        effect.name = "TestSound";
        effect.clips = new[] { new AudioClip { name = "click", length = 0.3f } };
        var chef = Object.FindObjectOfType<AnimationSound>();
        chef.PlaySoundEffect(effect);
        Console.WriteLine($"sound on: {SoundPlaying()}");

        Console.WriteLine($"start screen: {GameObject.Find("LevelNumber").GetComponent<TMPro.TMP_Text>().text}");
        // GameObject.Find returns only active objects, so each button looked up here must be
        // active when its line runs.
        Pointer.Click(GameObject.Find("settingsButton"));
        Pointer.Click(GameObject.Find("soundButton"));
        Pointer.Click(GameObject.Find("vibrationButton"));
        Engine.Step(40);
        Console.WriteLine($"switched off: saved {PlayerPrefs.GetString(nameof(PlayerData.settings))}; "
            + $"off marks at scale {GameObject.Find("soundButtonOff").transform.localScale.x}, {GameObject.Find("vibrationButtonOff").transform.localScale.x}");
        Engine.Step(30);
        count = MMVibrationManager.HapticCount;
        // With both switches off, the count difference and the sound line show whether anything
        // still plays.
        haptics.VibrateByType(HapticTypes.Success);
        chef.PlaySoundEffect(effect);
        Console.WriteLine($"both off: {MMVibrationManager.HapticCount - count} haptics, sound {SoundPlaying()}");

        Pointer.Click(GameObject.Find("soundButton"));
        Pointer.Click(GameObject.Find("vibrationButton"));
        haptics.VibrateByType(HapticTypes.Success);
        chef.PlaySoundEffect(effect);
        Console.WriteLine($"back on: saved sound {SaveController.IsMusicOn}, vibration {SaveController.IsVibrationOn}; haptic {MMVibrationManager.LastHaptic} at {MMVibrationManager.LastHapticTime:0.00} s, sound {SoundPlaying()}");
        // The earlier printed results are only logged; just these four conditions decide the
        // outcome.
        return repeated > 1 && SaveController.IsMusicOn && SaveController.IsVibrationOn && Engine.Exceptions.Count == 0;
    }

    private static string SoundPlaying()
    {
        // With no object named "TestSound", or with no AudioSource on it, the result is "silent".
        var source = GameObject.Find("TestSound")?.GetComponent<AudioSource>();
        return source != null && source.isPlaying ? $"clip {source.clip.name} playing" : "silent";
    }
}
