using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Simulates the squeezed noodle as a list of chains, each a strip with a head and two tail bodies
/// whose tail positions are also kept in points.
/// </summary>
public class NoodlePhysic : MonoBehaviour
{
    public NoodleData noodleData;

    public List<NoodleChain> chains = new List<NoodleChain>();

    public List<Vector3> points = new List<Vector3>();

    public static float angle;

    private const float DRAG = 0.3f;
    private const float ANGULAR_DRAG = 3f;

    /// <summary>
    /// Sums the strip value of every chain; zero when chains is empty.
    /// </summary>
    public float Lenght
    {
        get
        {
            float lenght = 0;

            foreach (var chain in chains)
            {
                lenght += chain.strip.strip;
            }

            return lenght;
        }
    }

    [ShowInInspector]
    public int CountChain
    {
        get
        {
            return chains.Count;
        }
    }

    public void BeginExtrude(NoodleExtruder noodleExtruder)
    {
        AddChain(noodleExtruder);
    }

    public void ActiveFreezeTimer()
    {
        foreach (var chain in chains)
        {
            chain.isActiveFreezeTimer = true;
        }
    }

    /// <summary>
    /// A new chain starts at the nozzle once the last one has been pushed a segment length out.
    /// </summary>
    public void Extrude(NoodleExtruder noodleExtruder)
    {
        if (Vector3.Distance(chains[chains.Count - 1].strip.head.position, noodleExtruder.head.position) >= noodleData.segmentLenght)
            AddChain(noodleExtruder);
    }

    /// <summary>
    /// Pushes the newest strip, the one still at the nozzle.
    /// </summary>
    public void AddForce(Vector3 force, ForceMode mode)
    {
        var strip = chains[chains.Count - 1].strip;
        strip.head.AddForce(force, mode);
        strip.leftTail.AddForce(force, mode);
        strip.rightTail.AddForce(force, mode);
    }

    public void EndExtrude(NoodleExtruder noodleExtruder)
    {
    }

    private void FixedUpdate()
    {
        for (int i = 0; i < chains.Count; i++)
        {
            var chain = chains[i];

            // Only chains that are not frozen and have had the freeze timer switched on get their
            // velocities driven.
            if (chain.isFreeze || !chain.isActiveFreezeTimer)
                continue;

            NoodleUtility.CalculateAngleBetweenTwoSegments(this, chain.strip.head, chain.strip.leftTail, chain.strip.rightTail, out float currentAngle);

            // Chains from index 2 onward measure the angle with the opposite sign.
            if (i > 1)
                currentAngle = -currentAngle;

            var relativeAngle = currentAngle - angle;

            Vector3 pointA;
            Vector3 pointB;

            int indA;

            // Single-segment chains read consecutive pairs from points, so points must hold two
            // entries per chain in chain order, as AddChain appends them: chain i's pair starts at
            // 2i, whether the chains before it were skipped or not.
            if (chain.data.segmentCount == 1)
            {
                indA = i + i;

                pointA = points[indA];
                pointB = points[indA + 1];
            }
            else
            {
                // The tails move away from the positions stored for them, so their entries are
                // found by the chain's place in the list, not by value.
                indA = i + i;
                var indB = indA + 1;

                pointA = points[indA];
                pointB = points[indB];
            }

            var center = NoodleUtility.GetCenterPoint(pointA, pointB);

            var sphereCross = NoodleUtility.SpheroRayCast(this, center, relativeAngle, chain.data.lenght);

            var tangents = NoodleUtility.TrulyCalculatePerpTangent(center, sphereCross, transform.up, out var angleInEdge);

            // Both tails take opposite tangents scaled by the same momentum, so the pair swings
            // around the centre point rather than drifting.
            chain.physicMoveRight.linearVelocity = tangents.tangent2 * (angleInEdge * chain.MomentumAngle);
            chain.physicMoveLeft.linearVelocity = tangents.tangent1 * (angleInEdge * chain.MomentumAngle);

            chain.SetAngle(relativeAngle);
        }
    }

    private void Update()
    {
        foreach (var chain in chains)
        {
            if (chain.isFreeze)
                continue;

            var head = chain.strip.head;
            var left = chain.strip.leftTail;
            var right = chain.strip.rightTail;

            // Forces are applied one unit along the object's up axis from the centre of head and
            // tails.
            var forcePoint = NoodleUtility.CalculatePointUsingVelocityAndDir(transform.up, NoodleUtility.GetCenterPoint(head, left, right), 1f);

            chain.strip.leftTail.AddForceAtPosition(left.velocity, forcePoint, ForceMode.Force);
            chain.strip.rightTail.AddForceAtPosition(right.velocity, forcePoint, ForceMode.Force);

            // MomentumAngle is refreshed every frame here and read by the next FixedUpdate.
            chain.MomentumAngle = NoodleUtility.GetAngleForce(head, right.position, left.position);
        }
    }

    private void AddChain(NoodleExtruder noodleExtruder)
    {
        var head = noodleExtruder.head;

        var chainData = new ChainData();

        chainData.SetParameters(noodleData);

        // A new strip links to the last chain's strip; the first chain gets null.
        var previousStrip = chains.Count > 0 ? chains[chains.Count - 1].strip : null;

        var strip = new Strip(head.transform, previousStrip, noodleExtruder.chainPrefab, noodleData);

        // Left then right tail are appended, keeping the two-entries-per-chain layout FixedUpdate
        // relies on.
        points.Add(strip.leftTail.position);
        points.Add(strip.rightTail.position);

        chains.Add(new NoodleChain(strip, chainData, this));
    }

    public void RecanculateMass()
    {
    }

    private void OnDrawGizmos()
    {
    }
}
