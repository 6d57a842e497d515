using UnityEngine;

/// <summary>
/// Keeps the object turned toward its target.
/// </summary>
public class RotateTowards : MonoBehaviour
{
    public Transform Target;

    private void LateUpdate()
    {
        transform.LookAt(Target);
    }
}
