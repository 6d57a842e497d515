using UnityEngine;

/// <summary>
/// The game's root: its camera.
/// </summary>
public class Game : Singleton<Game>
{
    /// <summary>
    /// Seconds the camera stays at the start before it moves to the wok.
    /// </summary>
    public static float WaitAtStartCamMovingWok = 1f;

    [SerializeField] private CameraController cameraController;

    public CameraController CameraController => cameraController;
}
