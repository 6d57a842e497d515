using System;

/// <summary>
/// What happens in a level, told to whoever listens: its start, the roll's multiplier and the best
/// multiplier of a collect.
/// </summary>
public static class EventProcess
{
    public static event Action OnLevelStarted;
    public static event Action<XSystem, float, float> OnMultiplierChanged;
    public static event Action<float> OnLevelMultihit;

    public static void LevelStarted() => OnLevelStarted?.Invoke();

    public static void MultiplierChanged(XSystem xSystem, float oldMultiplier, float newMultiplier) => OnMultiplierChanged?.Invoke(xSystem, oldMultiplier, newMultiplier);

    public static void LevelMultihit(float multiplier) => OnLevelMultihit?.Invoke(multiplier);
}
