using UnityEngine;

/// <summary>
/// Brings an object of the room to the player's attention.
/// </summary>
public class ObjectFocuser : MonoBehaviour
{
}
