/*
 * Stores integers in PlayerPrefs under each key's enum name.
 */
using UnityEngine;

public static class PlayerPrefsWrapper
{
    /// <summary>
    /// A key never saved loads as 0.
    /// </summary>
    public static int LoadValue(PlayerPrefsAttributes key) => PlayerPrefs.GetInt(key.ToString());

    public static void SaveValue(PlayerPrefsAttributes key, int value)
    {
        PlayerPrefs.SetInt(key.ToString(), value);
        PlayerPrefs.Save();
    }
}
