using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Wheel that turns about the given axis with the given radius.
/// </summary>
public class ExtruderWheel : MonoBehaviour
{
    public Vector3 axis;
    public float radius;
    private float angle;
    private Vector3 previusPosition;
    private Quaternion orignRotation;

    private void Start()
    {
        previusPosition = transform.position;
        orignRotation = transform.localRotation;
    }

    /// <summary>
    /// Rolls by the distance moved since the last frame: one radius of travel turns it one radian.
    /// </summary>
    private void Update()
    {
        angle += Vector3.Distance(transform.position, previusPosition) / radius * Mathf.Rad2Deg;
        previusPosition = transform.position;
        transform.localRotation = orignRotation * Quaternion.AngleAxis(angle, axis);
    }
}
