using MoreMountains.NiceVibrations;
using UnityEngine;

namespace SaveSystem
{
    /// <summary>
    /// The player's sound and vibration switches, kept in the save (PlayerPrefs); both are on until
    /// the player turns them off.
    /// </summary>
    public static class SaveController
    {
        public const string MusicKey = "Settings.IsMusicOn";
        public const string VibrationKey = "Settings.IsVibrationOn";

        public static bool IsMusicOn
        {
            get => PlayerPrefs.GetInt(MusicKey, 1) == 1;
            set => PlayerPrefs.SetInt(MusicKey, value ? 1 : 0);
        }

        public static bool IsVibrationOn
        {
            get => PlayerPrefs.GetInt(VibrationKey, 1) == 1;
            set
            {
                PlayerPrefs.SetInt(VibrationKey, value ? 1 : 0);
                MMVibrationManager.SetHapticsActive(value);
            }
        }
    }
}
