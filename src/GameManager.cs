using UnityEngine;

/// <summary>
/// The game's manager in the scene: the current view and the system sounds.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    [SerializeField] private SoundParameterization systemSfx;

    public SoundParameterization SystemSfx => systemSfx;

    public ViewManager ViewManager { get; } = new ViewManager();
}
