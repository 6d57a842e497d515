using UnityEngine;

/// <summary>
/// Marks a served piece whose collisions count; it is switched off while the piece falls in.
/// </summary>
public class CollisionDetector : MonoBehaviour
{
}
