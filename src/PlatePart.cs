using UnityEngine;

/// <summary>
/// Marks a part of a served dish that its effects move.
/// </summary>
public class PlatePart : MonoBehaviour
{
}
