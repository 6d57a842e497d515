using SaveSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class SettingsTests
{
    private static void Boot()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        UIScreens.Instance.GoToScreen(TypeScreen.START_GAME, true);
        Engine.Step();
    }

    [Fact]
    public void StartScreenSwitchesAreSavedAndSilenceSounds()
    {
        Boot();
        var effect = ScriptableObject.CreateInstance<SoundEffect>();
        effect.clips = new[] { new AudioClip() };
        Pointer.Click(GameObject.Find("soundButton"));
        Pointer.Click(GameObject.Find("vibrationButton"));
        Assert.False(SaveController.IsMusicOn);
        Assert.False(SaveController.IsVibrationOn);
        Assert.Null(effect.Play());

        Pointer.Click(GameObject.Find("soundButton"));
        Assert.True(effect.Play().isPlaying);
    }
}
