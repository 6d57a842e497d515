using UnityEngine;

/// <summary>
/// The freezing box's frost: the sphere (centre and radius) that the frozen food takes up.
/// </summary>
public class FreezingBoxController : MonoBehaviour
{
    public Vector3 sphereCenter;
    public float boundingSphereRadius;
}
