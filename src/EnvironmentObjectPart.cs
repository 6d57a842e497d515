/*
 * Gives the local-space bounds of this object's shared MeshFilter mesh.
 */
using UnityEngine;

public class EnvironmentObjectPart : MonoBehaviour
{
    public Bounds OriginalBounds => gameObject.GetComponent<MeshFilter>().sharedMesh.bounds;
}
