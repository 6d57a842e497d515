/*
 * Wraps the saved sound and vibration switches. Every getter and setter goes through Settings,
 * which on first access turns both on, marks the first run done and saves. Each setter changes its
 * value and saves at once.
 */
using MoreMountains.NiceVibrations;

namespace SaveSystem
{
    /// <summary>
    /// The player's sound and vibration switches, kept in the save (PlayerData.settings); the first
    /// run turns both on.
    /// </summary>
    public static class SaveController
    {
        public static bool IsMusicOn
        {
            get => Settings.isSoundEnable;
            set
            {
                Settings.isSoundEnable = value;
                PlayerData.Instance.settings.Save();
            }
        }

        public static bool IsVibrationOn
        {
            get => Settings.isVibrationEnable;
            set
            {
                Settings.isVibrationEnable = value;
                PlayerData.Instance.settings.Save();
                // Also sets the haptics library's own switch to the same value.
                MMVibrationManager.SetHapticsActive(value);
            }
        }

        private static PlayerData.Settings Settings
        {
            get
            {
                PlayerPrefsData<PlayerData.Settings> data = PlayerData.Instance.settings;
                if (!data.Value.isFirstRunActivated)
                {
                    // The chained assignment sets all three flags true, and isFirstRunActivated
                    // keeps this block from running again.
                    data.Value.isSoundEnable = data.Value.isVibrationEnable = data.Value.isFirstRunActivated = true;
                    data.Save();
                }
                return data.Value;
            }
        }
    }
}
