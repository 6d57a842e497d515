using System;

/// <summary>
/// The app's moments others listen to: the game's layout hidden behind an offer.
/// </summary>
public static class LifeCycle
{
    public static Action OnLayoutHidden;
}
