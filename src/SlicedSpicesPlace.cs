using UnityEngine;

/// <summary>
/// A place on the roll that holds its sliced spice.
/// </summary>
public class SlicedSpicesPlace : MonoBehaviour
{
    public GameObject sliceSpice;
}
