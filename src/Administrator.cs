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
    public GameState CurrentGameState => GameStateManager.State;

    /// <summary>
    /// The prefab of the given name in a folder of the game's resources.
    /// </summary>
    public GameObject GetPrefabFromResources(string folder, string prefabName)
        => Resources.Load<GameObject>($"{folder}/{prefabName}");

    public class PlayerSettings
    {
        public bool IsVibrationDisabled => !SaveController.IsVibrationOn;
    }
}
