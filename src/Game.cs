using UnityEngine;

/// <summary>
/// The game's root: its camera, its kitchens and its shared assets.
/// </summary>
public class Game : Singleton<Game>
{
    /// <summary>
    /// Seconds the camera stays at the start before it moves to the wok.
    /// </summary>
    public static float WaitAtStartCamMovingWok = 1f;

    [SerializeField] private CameraController cameraController;

    public CameraController CameraController => cameraController;

    [SerializeField] private KitchenController kitchenController;

    public KitchenController KitchenController => kitchenController;

    [SerializeField] private AssetData assetData;

    public AssetData AssetData => assetData;
}
