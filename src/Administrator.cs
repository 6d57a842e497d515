using SaveSystem;
using UnityEngine;

/// <summary>
/// The sprinkling's keeper: the substance the sprinkles fly from and the player's settings.
/// </summary>
public class Administrator : Singleton<Administrator>
{
    [SerializeField] private Substance substance;

    public Substance Substance => substance;
    public PlayerSettings Settings { get; } = new PlayerSettings();

    public class PlayerSettings
    {
        public bool IsVibrationDisabled => !SaveController.IsVibrationOn;
    }
}
