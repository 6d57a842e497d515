/*
 * Keeps a level's slices and finish line and answers position queries against them. Prepare
 * gathers every Slice and the FinishLine under the level and prepares them with the PlaneForm
 * layer index; GetSliceAtPoint, GetClosestLine and the gizmos read the lists it fills.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FishSliceLevel : MonoBehaviour
{
    public List<Slice> Slices { get; private set; }

    public FinishLine FinishLine { get; private set; }

    /// <summary>
    /// Slices sent to the knife per second.
    /// </summary>
    public float additionalFormula = 1f;

    /// <summary>
    /// Slices sent to the knife in this run.
    /// </summary>
    public int fishSliced;
    
    public void Prepare()
    {
        Slices = new List<Slice>();
        Slice[] slices = GetComponentsInChildren<Slice>();
        FinishLine finish = GetComponentInChildren<FinishLine>();
        int layerPlaneForm = LayerMask.NameToLayer("PlaneForm");
        foreach(Slice slice in slices)
        {
            slice.Prepare(layerPlaneForm);
            Slices.Add(slice);
        }
        finish.Prepare(layerPlaneForm);
        FinishLine = finish;
    }

    /// <summary>
    /// The first slice in gather order whose ForceDistanse sphere holds the point, or null.
    /// </summary>
    public Slice GetSliceAtPoint(Vector3 point)
    {
        foreach(Slice slice in Slices)
        {
            if (Vector3.Distance(slice.transform.position, point) <= slice.ForceDistanse)
            {
                return slice;
            }
        }
        return null;
    }

    /// <summary>
    /// Takes the first line point at the minimum distance, so ties go to the earlier point; an
    /// empty list gives Vector3.zero.
    /// </summary>
    public Vector3 GetClosestLine(Vector3 position)
    {
        return FinishLine.Lines.Find(x =>
            Vector3.Distance(x, position) ==
            FinishLine.Lines.Min(z => Vector3.Distance(z, position)));
    }

    private void OnDrawGizmos()
    {
        if (Slices == null)
        {
            return;
        }
        Gizmos.color = new Color(0, 1, 0, 0.5f);
        foreach(Slice slice in Slices)
        {
            Gizmos.DrawSphere(slice.transform.position, slice.ForceDistanse);
        }
    }
}
