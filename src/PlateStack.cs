using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The plates stacked in the customer's hands, bottom first; plateIndex is the plate being served.
/// </summary>
public class PlateStack : MonoBehaviour
{
    [SerializeField] private List<GameObject> plates = new List<GameObject>();

    public int plateIndex;

    public List<GameObject> Stack => plates;
    public List<GameObject> Plates => plates;

    public GameObject LastPlate()
    {
        return plates[plates.Count - 1];
    }
}
