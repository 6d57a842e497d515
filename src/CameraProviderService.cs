using UnityEngine;

/// <summary>
/// Switches the view to the play camera and fits the wok to the screen's shape.
/// </summary>
public class CameraProviderService : MonoBehaviour
{
    [SerializeField] private Camera playCamera;
    [SerializeField] private float wokFieldOfView = 60f;

    /// <summary>
    /// The screen's width to height the wok's field of view is made for.
    /// </summary>
    [SerializeField] private float designAspect = 9f / 16f;

    public void SetCameraToPlay()
    {
        playCamera.gameObject.SetActive(true);
    }

    /// <summary>
    /// A screen narrower than the design widens the view, so the whole wok stays in it.
    /// </summary>
    public void SetCameraWokAsDynamicRatio()
    {
        playCamera.fieldOfView = wokFieldOfView * Mathf.Max(1f, designAspect / playCamera.aspect);
    }
}
