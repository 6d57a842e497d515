using System.Collections;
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

    /// <summary>
    /// The plates are stacked one on the other before the dish is given, a frame for each.
    /// </summary>
    public IEnumerator PrepareStack()
    {
        for (int i = 0; i < plates.Count; i++)
        {
            plates[i].transform.localPosition = Vector3.up * (0.05f * i);
            yield return null;
        }
    }

    public void Dispose()
    {
        plates.ForEach(plate => Destroy(plate));
        plates.Clear();
    }
}
