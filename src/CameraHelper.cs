using UnityEngine;

/// <summary>
/// The point the camera looks from; at the finish it holds the position saved for it.
/// </summary>
public class CameraHelper : MonoBehaviour
{
    public CameraState State { get; set; }
    public Vector3 CameraHelperProsition { get; set; }

    private void LateUpdate()
    {
        if (State == CameraState.Finish)
            transform.position = CameraHelperProsition;
    }
}
