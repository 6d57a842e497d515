using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;

public class ExtruderMachine : MonoBehaviour
{
    /// <summary>
    /// Static, so these speeds are shared by every machine in the scene rather than set per
    /// instance.
    /// </summary>
    public static float speedDownTube = 2f;
    public static float speedUpTube = 1f;
    public static float speed = 1f;

    public Extruder extruder;
    public Camera eyeAnchor;
    [SerializeField]
    private Animator machineAnimator;
    [SerializeField]
    private ParticleSystem extruderParticleSystem;
    private Eye eye;
    private bool isLaunch;
    private NigiriPhase nigiriPhase;
    [SerializeField]
    private System.Collections.Generic.List<TubeJoint> tubeJoints;
    private float lastTime;
    private bool isExtrude;
    private float normalizeTubeAngle;
    public AnimationCurve tubeDown;
    public AnimationCurve tubeBounce;
    private float tubeBounceTime;
    private float tubeDownTime;

    /// <summary>
    /// The machine takes the phase it serves and lays that phase's shape.
    /// </summary>
    public void Prepare(NigiriPhase nigiriPhase)
    {
        this.nigiriPhase = nigiriPhase;
        extruder.shapeData = nigiriPhase.ExtruderShapeData;
    }

    public void SetupCreationEffect(ParticleSystem effect)
    {
        extruderParticleSystem = effect;
    }

    public void Launch()
    {
        StartCoroutine(DoLaunch());
    }

    /// <summary>
    /// The machine starts, and the rice comes out onto the level once the level's timer runs.
    /// </summary>
    private IEnumerator DoLaunch()
    {
        machineAnimator.SetBool("Launch", true);
        yield return new WaitUntil(() => nigiriPhase.level.enableTimer);
        isLaunch = true;
        lastTime = Time.time;
        extruder.Extrude(nigiriPhase.level.transform, true);
    }

    private void OnEnable()
    {
        extruder.OnBeginExtrude += OnBeginExtrude;
        extruder.OnEndExtrude += OnEndExtrude;
    }

    private void OnDisable()
    {
        extruder.OnBeginExtrude -= OnBeginExtrude;
        extruder.OnEndExtrude -= OnEndExtrude;
    }

    /// <summary>
    /// The nozzle stops where it is, the tube is cut off and the hose comes back up.
    /// </summary>
    public IEnumerator Stop()
    {
        isLaunch = false;
        machineAnimator.SetBool("Launch", false);
        ExtrudedTube tube = extruder.currentTube;
        extruder.Extrude(nigiriPhase.level.transform, false);
        yield return StopTube(tube);
    }

    private void OnDive(bool isDive)
    {
    }

    private void OnBeginExtrude(ExtrudedTube tube)
    {
        isExtrude = true;
        tubeDownTime = 0f;
        extruderParticleSystem.Play();
    }

    /// <summary>
    /// The tube just ended is measured against the judge area.
    /// </summary>
    private void OnEndExtrude(ExtrudedTube tube)
    {
        isExtrude = false;
        extruderParticleSystem.Stop();
        nigiriPhase.CalculateResult();
        nigiriPhase.CheckPerfect();
    }

    /// <summary>
    /// The hose bounces back up along its curve while the cut tube settles.
    /// </summary>
    private IEnumerator StopTube(ExtrudedTube tube)
    {
        for (tubeBounceTime = 0f; tubeBounceTime < 1f; tubeBounceTime += Time.deltaTime * speedUpTube)
        {
            normalizeTubeAngle = tubeBounce.Evaluate(tubeBounceTime);
            yield return null;
        }
        normalizeTubeAngle = 0f;
    }

    private void LateUpdate()
    {
        foreach (TubeJoint joint in tubeJoints)
            joint.Evaluate(normalizeTubeAngle);
    }

    /// <summary>
    /// While launched, the nozzle runs along the level and the hose bends down along its curve.
    /// </summary>
    private void Update()
    {
        if (!isLaunch)
            return;
        extruder.transform.position += transform.forward * speed * Time.deltaTime;
        if (isExtrude)
        {
            tubeDownTime += Time.deltaTime * speedDownTube;
            normalizeTubeAngle = tubeDown.Evaluate(tubeDownTime);
        }
    }

    private void OnDrawGizmos()
    {
    }

    /// <summary>
    /// Serializable so the joint list can be edited in the inspector.
    /// </summary>
    [Serializable]
    public class TubeJoint
    {
        public Transform transform;
        [Range(0f, 1f)]
        public float factor;
        public float defaultAngle;
        public float targetAngle;

        /// <summary>
        /// Inspector button for this joint.
        /// </summary>
        [Button]
        public void ReadAngle()
        {
            defaultAngle = transform.localEulerAngles.x;
        }

        /// <summary>
        /// Takes a single float input to set this joint's pose: from its default angle at 0 toward
        /// its target angle at 1, by its factor.
        /// </summary>
        public void Evaluate(float normalizedAngle)
        {
            transform.localRotation = Quaternion.Euler(Mathf.LerpUnclamped(defaultAngle, targetAngle, normalizedAngle * factor), 0f, 0f);
        }
    }
}
