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
    }

    private void Update()
    {
    }
}
