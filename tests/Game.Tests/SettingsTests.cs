/*
 * Boots to the start screen and checks its sound and vibration switches and the vibration helper.
 * Haptics are counted through MMVibrationManager.HapticCount, and sound is checked through a
 * SoundEffect holding one clip.
 */
using MoreMountains.NiceVibrations;
using SaveSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class SettingsTests
{
    private static VibrationInitiator Boot()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        UIScreens.Instance.GoToScreen(TypeScreen.START_GAME, true);
        Engine.Step();
        return VibrationInitiator.Instance;
    }

    [Fact]
    public void StartScreenSwitchesAreSavedAndSilenceHapticsAndSounds()
    {
        var haptics = Boot();
        var effect = ScriptableObject.CreateInstance<SoundEffect>();
        effect.clips = new[] { new AudioClip() };
        // One click on each switch turns both off; the saved flags, the haptic and the effect must
        // then all be silent.
        Pointer.Click(GameObject.Find("soundButton"));
        Pointer.Click(GameObject.Find("vibrationButton"));
        Assert.False(SaveController.IsMusicOn);
        Assert.False(SaveController.IsVibrationOn);
        haptics.VibrateByType(HapticTypes.Success);
        Assert.Equal(0, MMVibrationManager.HapticCount);
        Assert.Null(effect.Play());

        // A second click on each turns both back on; after Success and Warning are requested, the
        // haptic count must be 1.
        Pointer.Click(GameObject.Find("soundButton"));
        Pointer.Click(GameObject.Find("vibrationButton"));
        haptics.VibrateByType(HapticTypes.Success);
        haptics.VibrateByType(HapticTypes.Warning);
        Assert.Equal(1, MMVibrationManager.HapticCount);
        Assert.True(effect.Play().isPlaying);
    }

    [Fact]
    public void RepeatingVibrationRunsUntilStoppedAndStartsAgain()
    {
        var haptics = Boot();
        // Repeating at step 1, 61 frames give 6 haptics; after a stop, 60 frames add none, and
        // restarting plays one at once, making 7.
        haptics.UpdateVibrationByX(1);
        Engine.Step(61);
        Assert.Equal(6, MMVibrationManager.HapticCount);
        haptics.StopVibration();
        Engine.Step(60);
        Assert.Equal(6, MMVibrationManager.HapticCount);
        haptics.UpdateVibrationByX(2);
        Assert.Equal(7, MMVibrationManager.HapticCount);
    }
}
