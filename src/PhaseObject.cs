using UnityEngine;

/// <summary>
/// An object of a phase in the level, with the heights it drops to and is shot from.
/// </summary>
public class PhaseObject : MonoBehaviour
{
    public Vector3 DownPos;
    public Vector3 GunPos;
}
