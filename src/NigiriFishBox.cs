/*
 * Holds a fixed box that rays can be tested against, and draws it as a wire cube when selected.
 */
using UnityEngine;
using UnityEngine.Events;

public class NigiriFishBox : MonoBehaviour
{
    [SerializeField]
    private Bounds bounds;

    public bool IntersectRay(Ray ray)
    {
        // The box ignores this object's transform, so the ray must be in the same space as the
        // bounds.
        return bounds.IntersectRay(ray);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireCube(bounds.center, bounds.size);
    }
}
