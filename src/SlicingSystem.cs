using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the slices cut from a roll, in cutting order.
/// </summary>
public class SlicingSystem : MonoBehaviour
{
    public List<GameObject> Container { get; } = new List<GameObject>();
}
