using UnityEngine;

/// <summary>
/// Where the roll lies before it starts; it balances the roll once the phase runs.
/// </summary>
public class RollStorage : MonoBehaviour
{
    public bool IsBalance { get; set; }
}
