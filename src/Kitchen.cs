using UnityEngine;

/// <summary>
/// A kitchen of the restaurant: whether it is unlocked, downstairs, and cooking.
/// </summary>
public class Kitchen : MonoBehaviour
{
    public bool IsUnlocked;
    public bool IsDown;
    public bool IsStart;
}
