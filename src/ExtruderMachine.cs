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
    public static float speedDownTube;
    public static float speedUpTube;
    public static float speed;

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

    public void Prepare(NigiriPhase nigiriPhase)
    {
    }

    public void SetupCreationEffect(ParticleSystem effect)
    {
    }

    public void Launch()
    {
    }

    private IEnumerator DoLaunch()
    {
        return default(IEnumerator);
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public IEnumerator Stop()
    {
        return default(IEnumerator);
    }

    private void OnDive(bool isDive)
    {
    }

    private void OnBeginExtrude(ExtrudedTube tube)
    {
    }

    private void OnEndExtrude(ExtrudedTube tube)
    {
    }

    private IEnumerator StopTube(ExtrudedTube tube)
    {
        return default(IEnumerator);
    }

    private void LateUpdate()
    {
    }

    private void Update()
    {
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
        }

        /// <summary>
        /// Takes a single float input to set this joint's pose.
        /// </summary>
        public void Evaluate(float n)
        {
        }
    }
}
