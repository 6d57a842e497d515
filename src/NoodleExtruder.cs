/*
 * Pushes a noodle out of a nozzle under pointer control. Extrude(bool) starts or stops extrusion
 * on the single NoodlePhysic. While extruding, a coroutine calls its Extrude once per physics
 * step, and FixedUpdate adds a further force along transform.up. Releasing starts a rest of
 * timeOfFreeExtruding seconds, during which holding the pointer adds no force. The flags isActive,
 * isExtrude, isPointerForce and isRest are shared by all of these paths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoodleExtruder : MonoBehaviour
{
    public NoodleData noodleData;

    public float speed = 1;

    public Transform head;
    public GameObject chainPrefab;
    public NoodlePhysic noodlePhysic;
    public NoodleRender noodleRender;
    public bool isMarkedLineVisible;

    public bool isActiveExtrude { get => isActive; set => isActive = value; }

    /// <summary>
    /// A noodle that has been squeezed out goes into the wok.
    /// </summary>
    public bool isNoodleInWok => noodlePhysic.CountChain > 0;

    private bool isActive;
    private bool isExtrude;

    /// <summary>
    /// Null until the first BeginExtrude, so FixedUpdate does nothing before then.
    /// </summary>
    private NoodlePhysic currentNoodle;
    [ReadOnly, SerializeField]
    private List<NoodlePhysic> allNoodles;

    [SerializeField]
    private float timeOfFreeExtruding = 2;
    private bool isRest;
    private bool isPointerForce;
    private Coroutine restCoroutine;

    public List<NoodlePhysic> AllNoodles { get => allNoodles; }

    private Coroutine extrudeCoroutine;
    private Coroutine freeExtrudingCoroutine;

    public void SetEnables(bool isEnabled)
    {
        // Enabling leaves isActive to Extrude, whose start needs it false.
        isActive = isActive && isEnabled;
        enabled = isEnabled;
    }

    private void DestroyCurrentNoodles()
    {
        // Destroys every child of this transform.
        for (int childIndex = transform.childCount - 1; childIndex > -1; childIndex--)
        {
            Destroy(transform.GetChild(childIndex).gameObject);
        }
    }

    private IEnumerator Rest()
    {
        yield return new WaitForSeconds(timeOfFreeExtruding);

        // Ends the rest, so a held pointer can push again.
        isRest = false;
        restCoroutine = null;
    }

    private void FixedUpdate()
    {
        if (currentNoodle != null)
        {
            if ((isPointerForce && !isRest) || isExtrude)
            {
                // With fixedDeltaTime 0.02 and timeScale 1, the factor is (1 / 0.02) × 0.02 × 2 =
                // 2, giving an acceleration of speed × 2.
                currentNoodle.AddForce(transform.up * speed * (Time.timeScale / 0.02f) * Time.fixedDeltaTime * 2, ForceMode.Acceleration);
            }
        }
    }

    private IEnumerator DoExtrude()
    {
        // Runs once per physics step and stops as soon as either flag turns false.
        while (isExtrude && isActive)
        {
            Extrude();

            yield return new WaitForFixedUpdate();
        }
    }

    public void Extrude(bool active)
    {
        isPointerForce = active;

        // Starts only on a press when no extrusion is already running.
        if (active && !isActive && isPointerForce && !isExtrude)
        {
            isActive = true;

            BeginExtrude();

            extrudeCoroutine = StartCoroutine(DoExtrude());
        }
        else if (!active && isActive && !isPointerForce && isExtrude)
        {
            isActive = false;

            EndExtrude();

            StopCoroutine(extrudeCoroutine);

            restCoroutine = StartCoroutine(Rest());
            isRest = true;
        }
    }

    private IEnumerator FreeExtruding()
    {
        // Waits one physics step, then clears its own handle.
        yield return new WaitForFixedUpdate();


        freeExtrudingCoroutine = null;
    }

    private void BeginExtrude()
    {
        isExtrude = true;
        // Always the single noodlePhysic field.
        currentNoodle = noodlePhysic;
        currentNoodle.BeginExtrude(this);
    }

    private void Extrude()
    {
        currentNoodle.AddForce(transform.up * speed, ForceMode.Acceleration);
        currentNoodle.Extrude(this);
    }

    private void EndExtrude()
    {
        isExtrude = false;
    }

    /// <summary>
    /// Drops every body of the noodle inside the wok.
    /// </summary>
    public void SetNoodlesToWok(Bounds wokBounds)
    {
        foreach (var chain in noodlePhysic.chains)
        {
            // ClosestPoint leaves a point inside the bounds unchanged and moves one outside to the
            // nearest point on the box.
            chain.strip.head.position = wokBounds.ClosestPoint(chain.strip.head.position);
            chain.strip.leftTail.position = wokBounds.ClosestPoint(chain.strip.leftTail.position);
            chain.strip.rightTail.position = wokBounds.ClosestPoint(chain.strip.rightTail.position);
        }
    }

    private void OnDrawGizmos()
    {
        // Draws a sphere of half the segment radius at the nozzle.
        Gizmos.DrawWireSphere(transform.position, noodleData.segmentRadius * 0.5f);

    }
}
