using UnityEngine;

/// <summary>
/// The magnet of a piece, turned on to draw it to the plate when the run ends.
/// </summary>
public class ExtrudedTubeMagnet : MonoBehaviour
{
    public GameObject magnetGO;
}
