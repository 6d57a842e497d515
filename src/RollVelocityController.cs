using UnityEngine;

/// <summary>
/// While enabled, carries the roll on under the knife at its velocity.
/// </summary>
public class RollVelocityController : MonoBehaviour
{
    [SerializeField] private Vector3 velocity;

    private void Update()
    {
        transform.position += velocity * Time.deltaTime;
    }
}
