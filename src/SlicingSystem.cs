using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the slices cut from a roll, in cutting order.
/// </summary>
public class SlicingSystem : MonoBehaviour
{
    public List<GameObject> Container { get; } = new List<GameObject>();

    /// <summary>
    /// Back in the pool, the dish forgets its slices, so the level played again cuts its own.
    /// </summary>
    private void OnDisable()
    {
        Container.Clear();
    }
}
