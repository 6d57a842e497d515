using UnityEngine;

/// <summary>
/// The game camera's movement settings.
/// </summary>
public class CameraController : MonoBehaviour
{
    [SerializeField] private float zoomSpeed = 2f;

    public float ZoomSpeed => zoomSpeed;
}
