using UnityEngine;

/// <summary>
/// Logs what the player does in the UI.
/// </summary>
public static class UVDebugLog
{
	public static void OnButtonClick(string screen, string button)
	{
		Debug.Log($"button {button} clicked on {screen}");
	}
}
