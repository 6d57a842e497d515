/*
 * Reports its shared mesh's bounds, or zero-size bounds at origin without a MeshFilter.
 */
using UnityEngine;

public class Sliceable : MonoBehaviour
{
    public Material sliceMaterial;
    public Bounds Bounds
    {
        get
        {
            var filter = GetComponent<MeshFilter>();
            return filter == null ? new Bounds() : filter.sharedMesh.bounds;
        }
    }
}
