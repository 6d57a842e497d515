using UnityEngine;

/// <summary>
/// The finish of a level, placed in the level's prefab; finishLength is the level's length to it.
/// </summary>
public class FinishLine : MonoBehaviour
{
    public float finishLength;
}
