using System;

/// <summary>
/// The game's events: each is a delegate that listeners add to and the game raises.
/// </summary>
public static class Events
{
	public static Action OnCoinsCollectButtonClick = delegate { };

	public static Action UpdateQueuePersonInIdle = delegate { };
}
