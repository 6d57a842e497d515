/*
 * Base for objects that react to a roll: subclasses override the empty touch and rolled hooks, and
 * the public bounds box tests overlap.
 */
using UnityEngine;
using EasyButtons;
using Random = System.Random;
using Assets.Scripts.Surfaces;
using TalreLin.Tycoon;

public class RollingObject : MonoBehaviour
{
    public bool IsRollNow { get; private set; } = false;

    public Bounds bounds;

    public virtual void OnRolled(Roll roll)
    {
    }

    public virtual void OnTouch(Roll roll)
    {
    }

    public bool Intersect(Bounds bounds)
    {
        return this.bounds.Intersects(bounds);
    }

    private void OnDrawGizmosSelected()
    {
        // Size is 2.1 times the extents, slightly more than the full box.
        Gizmos.DrawWireCube(bounds.center, bounds.extents * 2.1f);
    }    
}
