using UnityEngine;

/// <summary>
/// The player's saved ad choices.
/// </summary>
public static class PrefernceAds
{
	public static void SetBonusClaimed(bool claimed)
	{
		PlayerPrefs.SetInt("BonusClaimed", claimed ? 1 : 0);
		PlayerPrefs.Save();
	}
}
