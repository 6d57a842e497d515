using UnityEngine;

/// <summary>
/// Keeps the camera aimed at the centre of the wok.
/// </summary>
public class CameraTransformer : MonoBehaviour
{
    public Transform centerWokTransform;

    private void LateUpdate()
    {
        if (centerWokTransform != null)
            transform.LookAt(centerWokTransform);
    }
}
