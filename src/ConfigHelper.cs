using UnityEngine;

/// <summary>
/// The game's switches set in the scene: whether the rate-us panel is offered after a level.
/// </summary>
public class ConfigHelper : Singleton<ConfigHelper>
{
    [SerializeField] private bool enableRateUs;

    public bool EnableRateUs => enableRateUs;
}
