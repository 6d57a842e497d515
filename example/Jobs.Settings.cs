using System;
using SaveSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

public static partial class Jobs
{
    /// <summary>Sounds played by an animation, then the start screen's sound and vibration switches and what they saved.</summary>
    public static bool Settings()
    {
        Player.Boot().Fill(1f);
        if (!Player.RunUntilMain())
            return false;
        UIScreens.Instance.GoToScreen(TypeScreen.START_GAME, true);
        Engine.Step();

        var effect = ScriptableObject.CreateInstance<SoundEffect>();
        effect.name = "TestSound";
        effect.clips = new[] { new AudioClip { name = "click", length = 0.3f } };
        var chef = Object.FindObjectOfType<AnimationSound>();
        chef.PlaySoundEffect(effect);
        Console.WriteLine($"sound on: {SoundPlaying()}");

        Console.WriteLine($"start screen: {GameObject.Find("LevelNumber").GetComponent<TMPro.TMP_Text>().text}");
        Pointer.Click(GameObject.Find("settingsButton"));
        Pointer.Click(GameObject.Find("soundButton"));
        Pointer.Click(GameObject.Find("vibrationButton"));
        Engine.Step(40);
        Console.WriteLine($"switched off: saved {PlayerPrefs.GetString(nameof(PlayerData.settings))}; "
            + $"off marks at scale {GameObject.Find("soundButtonOff").transform.localScale.x}, {GameObject.Find("vibrationButtonOff").transform.localScale.x}");
        Engine.Step(30);
        chef.PlaySoundEffect(effect);
        Console.WriteLine($"sound off: {SoundPlaying()}");

        Pointer.Click(GameObject.Find("soundButton"));
        Pointer.Click(GameObject.Find("vibrationButton"));
        chef.PlaySoundEffect(effect);
        Console.WriteLine($"back on: saved sound {SaveController.IsMusicOn}, vibration {SaveController.IsVibrationOn}; sound: {SoundPlaying()}");
        return SaveController.IsMusicOn && SaveController.IsVibrationOn && Engine.Exceptions.Count == 0;
    }

    private static string SoundPlaying()
    {
        var source = GameObject.Find("TestSound")?.GetComponent<AudioSource>();
        return source != null && source.isPlaying ? $"clip {source.clip.name} playing" : "silent";
    }
}
