using System;

/// <summary>
/// Tells the UI of moments it shows an effect for: the flare burst as a level starts.
/// </summary>
public static class UIBus
{
    public static event Action OnFlareBurst;

    public static void FlareBurst()
    {
        OnFlareBurst?.Invoke();
    }
}
