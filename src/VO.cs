using MoreMountains.NiceVibrations;
using SaveSystem;
using UnityEngine;

/// <summary>
/// Sound and vibration: the saved switches are put in force.
/// </summary>
public static class VO
{
    public static void LoadSettings()
    {
        AudioListener.pause = !SaveController.IsMusicOn;
        MMVibrationManager.SetHapticsActive(SaveController.IsVibrationOn);
    }
}
