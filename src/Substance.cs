/*
 * Keeps a body floating in soup. Update zeroes a non-kinematic body's velocity every frame, while
 * Flow adds force every 0.05 seconds. A call to SimulateSubstanceInWater made before Awake sets rb
 * only stores its arguments.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Substance : MonoBehaviour
{
    public float Resistance
    {
        get { return resistance; }
    }

    [SerializeField, Range(10, 50)]
    private float resistance;
    private float waterResistance;

    private bool simulatingEnabled;

    private Rigidbody rb;
    private Vector3 flowDir;
    private SoupFill soupFill;

    private Vector3 currentFlowDir;

    public void SimulateSubstanceInWater(float waterResistance, SoupFill soupFill)
    {
        this.waterResistance = waterResistance;
        this.soupFill = soupFill;

        if (rb != null)
        {
            simulatingEnabled = true;

            // Stopping first keeps a single Flow loop running across repeated calls.
            StopAllCoroutines();

            // Unity cannot start a coroutine on an inactive object, so Flow is skipped then.
            if (gameObject.activeInHierarchy)
                StartCoroutine(Flow());
        }
    }

    private void Awake()
    {
        rb = gameObject.GetComponent<Rigidbody>();
    }

    private void Update()
    {
        if (!rb.isKinematic)
            rb.velocity = Vector3.zero;
    }

    private IEnumerator Flow()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.05f);

            if (soupFill)
            {
                // flowDir is never assigned, so it stays zero. The term is 0 at half fill and
                // reaches 2 upward at empty or full.
                currentFlowDir = flowDir + Vector3.up * (Mathf.Abs(soupFill.GetFill() - 0.5f) * 4f);
                var waterDir = Vector3.up * 26f + currentFlowDir * 6f;

                // Worked case: fill 1 and resistance 10 give currentFlowDir (0,2,0) and waterDir
                // (0,38,0). The force is then (0, 23 - 0.38*waterResistance, 0).
                rb.AddForce(waterDir * -0.01f * waterResistance + (currentFlowDir * 0.15f * resistance) +
                            Vector3.up * 20f);
            }
        }
    }
}
