/*
 * Keeps chains built from two end points and a width, plus their corner points. AddChain centers a
 * chain between its ends, faces it toward b and turns this GameObject the same way;
 * RecanculatePivot then refills the corner lists. OnEnable starts every list empty, so chains
 * added before a disable are gone after it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlicePhysic : MonoBehaviour
{
    /// <summary>
    /// The knife that meets an obstacle; as an int, the sign its side gives a passed obstacle.
    /// </summary>
    public enum KnifeId { Upwards = -1, Downwards = 1 }

    private List<Chain> chains;

    private List<Vector3> pointsA;
    private List<Vector3> pointsB;

    private float width;

    private Rigidbody lastRigdbody;
    private Rigidbody firstRigdbody;

    public Rigidbody LastRigdbody => lastRigdbody;
    public Rigidbody FirstRigdbody => firstRigdbody;

    private void OnEnable()
    {
        chains = new List<Chain>();
        pointsA = new List<Vector3>();
        pointsB = new List<Vector3>();
    }

    private void OnDisable()
    {

    }

    /// <summary>
    /// Every chain shares the one Rigidbody of this GameObject, added by the first call.
    /// </summary>
    public void AddChain(Vector3 a, Vector3 b, float width, float lenght)
    {
        var chain = new Chain();

        chain.a = a;
        chain.halfWidth = width * 0.5f;
        chain.b = b;
        chain.position = Vector3.Lerp(a, b, 0.5f);
        chain.rotation = Quaternion.LookRotation(b - chain.position);

        var forward = Quaternion.LookRotation(b - chain.position);
        // Reuses a Rigidbody already here or adds one; the next line turns the whole GameObject,
        // so the latest chain sets its facing.
        chain.rigidbody = gameObject.TryGetComponent(out Rigidbody body) ? body : gameObject.AddComponent<Rigidbody>();
        chain.rigidbody.transform.rotation = forward;

        chain.offset = new Vector3(0, 0, 0);

        chain.position += chain.offset;
        chain.a += chain.offset;
        chain.b += chain.offset;

        chains.Add(chain);
    }

    private void Update()
    {
        // Needs at least one chain and a prior RecanculatePivot, since pointsA[0] is read every
        // frame.
        Debug.DrawRay(pointsA[0], chains[0].rotation * new Vector3(0, 0, 1), Color.red);
    }

    public void RecanculatePivot()
    {
        pointsA.Clear();
        pointsB.Clear();

        // Two corners per chain, left then right: pointsA[2i] and pointsA[2i+1] belong to chain i,
        // likewise in pointsB.
        foreach (var chain in chains)
        {
            pointsA.Add(chain.AL);
            pointsA.Add(chain.AR);
            pointsB.Add(chain.BL);
            pointsB.Add(chain.BR);
        }
    }

    private void OnDrawGizmos()
    {
        foreach (var chain in chains)
        {
            Gizmos.DrawLine(chain.position, chain.position + new Vector3(0, 3, 0));
            Gizmos.DrawLine(chain.a, chain.AL);
            Gizmos.DrawLine(chain.a, chain.AR);
            Gizmos.DrawLine(chain.b, chain.BL);
            Gizmos.DrawLine(chain.b, chain.BR);


            if (chain.rigidbody == null) continue;
            Gizmos.DrawLine(chain.rigidbody.gameObject.transform.position, chain.rigidbody.gameObject.transform.position + new Vector3(0, 3, 0));
        }
    }

    public struct Chain
    {
        public Rigidbody rigidbody;
        public Vector3 a;
        public Vector3 b;
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 offset;
        public float halfWidth;

        /// <summary>
        /// Where the cut comes into the chain and where it leaves it.
        /// </summary>
        public Vector3 inPoint => a;
        public Vector3 outPoint => b;

        /// <summary>
        /// Corners lie halfWidth to either side of the midpoint along local X; facing +Z at the
        /// origin with width 2, AR and BR are (1,0,0), AL and BL (-1,0,0).
        /// </summary>
        public Vector3 AR => position + rotation * new Vector3(halfWidth, 0, 0);
        public Vector3 BR => position + rotation * new Vector3(halfWidth, 0, 0);
        public Vector3 AL => position + rotation * new Vector3(-halfWidth, 0, 0);
        public Vector3 BL => position + rotation * new Vector3(-halfWidth, 0, 0);
    }
}
