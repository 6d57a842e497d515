using UnityEngine;

/// <summary>
/// This is a struct, so changes to a copy taken from an array or list are lost unless it is written
/// back.
/// </summary>
public struct NoodleChain
{
    public Rigidbody rigidbody;
    public Joint joint;
    public Transform transform;
    public float timeToFreeze;
    public bool isActiveTimer;
}
