using System;

/// <summary>
/// The game's shared settings and services.
/// </summary>
public static class GlobalContext
{
	public static readonly SettingsData Settings = new SettingsData();

	public static readonly ContextData Context = new ContextData();

	public class SettingsData
	{
		/// <summary>
		/// Seconds without a tap before the idle tutorial shows its hint.
		/// </summary>
		public float OfflineTutorialInactivePeriod = 5f;
	}

	public class ContextData
	{
		public readonly InputServiceData InputService = new InputServiceData();
	}

	/// <summary>
	/// The player's taps, told when each ends (GameEvents.touchEnded).
	/// </summary>
	public class InputServiceData
	{
		public event Action<bool> OnTapEnded;

		public bool IsActive = true;

		public InputServiceData()
		{
			GameEvents.touchEnded += touch => OnTapEnded?.Invoke(false);
		}
	}
}
