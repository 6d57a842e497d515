using System;

/// <summary>
/// The tutorial's hand: the action it shows the player next, none when cleared.
/// </summary>
public class CybedexTutorial : Singleton<CybedexTutorial>
{
	public Action ShowAction;
}
