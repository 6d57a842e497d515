/*
 * Describes one plate as axis-aligned boxes: collider bounds for hit tests, a list of zone boxes
 * for scoring, and the first zone used as a trigger area. Prepare must run first to fill bounds
 * and triggerBounds; Contains, IntersectRay and GetResult then test points, rays and tube links
 * against these boxes.
 */
using System.Collections.Generic;
using UnityEngine;

public class NigiriPlate : MonoBehaviour
{
    public Bounds bounds;
    public List<Bounds> boundaries;
    List<bool> boundariesContains = new();

    public Bounds triggerBounds;
    public ExtrudedTube targetFish;
    public ExtrudedTube currentFish;

    public ParticleSystem perfectFX;

    /// <summary>
    /// Accepts a point only if it lies inside the plate shrunk on each side by half the target
    /// fish's centre size in x and y; z is ignored. With plate x from -1 to 1 and a fish 0.4 wide,
    /// x must lie in [-0.8, 0.8]. targetFish must be set.
    /// </summary>
    public bool Contains(Vector3 point)
    {
        var _nigiriBounds = targetFish.GetCenterBounds();

       var _spaceX = Mathf.Abs(_nigiriBounds.min.x - _nigiriBounds.max.x) / 2f;
       var _spaceY = Mathf.Abs(_nigiriBounds.min.y - _nigiriBounds.max.y) / 2f;

        if (point.x >= (bounds.min.x + _spaceX) &&
            point.x <= (bounds.max.x - _spaceX) &&
            point.y >= (bounds.min.y + _spaceY) && point.y <= (bounds.max.y - _spaceY))
            return true;

        return false;
    }

    public bool IntersectRay(Ray ray)
    {
        // Uses the stored size around the plate's current position, so the test follows the plate
        // if it has moved since Prepare.
        var _bounds = new Bounds(transform.position, bounds.size);
        return _bounds.IntersectRay(ray);
    }

    public void Prepare()
    {
        var cl = GetComponent<Collider>();

        bounds = cl.bounds;
        bounds.center = transform.position;

        // Needs a Collider on this object and at least one zone in boundaries.
        triggerBounds = boundaries[0];
        
    }

    public void UpdateMaterial(Material newMaterial)
    {
        GetComponent<MeshRenderer>().material = newMaterial;
    }

    private void OnDrawGizmosSelected()
    {
       var tubes = GetComponentsInChildren<ExtrudedTube>();
       
       if (targetFish!=null)
       {
           if (targetFish.stackType.Equals(StackType.Base))
           {
               Gizmos.color = Color.red;
               Gizmos.DrawSphere(targetFish.GetCenter(), 0.4f);
           }

           if (targetFish.stackType.Equals(StackType.Mine))
           {
               Gizmos.color = Color.green;
               Gizmos.DrawSphere(targetFish.GetCenter(), 0.4f);
           }
       }

        
       // An all-zero max is treated as an unfilled trigger box, so nothing is drawn for it.
       if (triggerBounds.max != Vector3.zero)
       {
           Gizmos.color = Color.blue;
           Gizmos.DrawWireCube(triggerBounds.center, triggerBounds.extents);
       }
       

           foreach (var _tube in tubes)
           {
               var _bounds = _tube.GetCenterBounds();

               if (_bounds.max != Vector3.zero)
               {
                   
                   if (_tube.stackType.Equals(StackType.Base))
                   {
                       Gizmos.color = Color.red;
                       Gizmos.DrawWireCube(_tube.GetCenter(), _bounds.extents);
                   }
                   
                   if (_tube.stackType.Equals(StackType.Mine))
                   {
                       Gizmos.color = GameStatics.NigiriColor.FrontColor;
                       Gizmos.DrawWireCube(_tube.GetCenter(), _bounds.extents);
                   }
               }
           }
    }

    private void OnDrawGizmos()
    {
    }

    /// <summary>
    /// Counts the plate's zones (boundaries) that hold a link of the given tubes.
    /// </summary>
    public int GetResult(List<ExtrudedTube> tubes)
    {
        // Each zone counts once however many links it holds. With three zones and links in zones 0
        // and 2 only, the result is 2; with no zones it is 0.
        boundariesContains.Clear();
        foreach (var zone in boundaries)
            boundariesContains.Add(tubes.Exists(tube => tube.chains.Exists(chain => zone.Contains(chain.transform.position))));
        return boundariesContains.FindAll(contains => contains).Count;
    }
}
