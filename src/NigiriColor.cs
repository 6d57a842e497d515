using UnityEngine;

/// <summary>
/// The colours of the nigiri; FrontColor is that of the player's (Mine) part.
/// </summary>
[CreateAssetMenu(fileName = "NigiriColor", menuName = "Telvarel/NigiriColor")]
public class NigiriColor : ScriptableObject
{
    public Color FrontColor = Color.white;
}
