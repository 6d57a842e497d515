/*
 * Drives one kettle's pour. Its child trigger raises enter and exit events, which start and stop
 * pouring. A start tilts the kettle with a reusable tween, slides the water particle rig out and
 * turns its emission on. A stop reverses all three. While pouring, Update adds fill each frame to
 * both the soup visual and the progress bar. When the bar carries a wave and has reached its
 * target, Update hands off to the wave logic instead, which ends the pour at the wave's target. A
 * progress bar must be set, or StartPour does nothing.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Kettle : MonoBehaviour
{
    /// <summary>
    /// Static, so every kettle shares it. It is the local z depth that the particle rig is pulled
    /// back to while not pouring.
    /// </summary>
    public static float kettlePSSize = 0.85f;

    [SerializeField] private Transform kettlePivot;

    [SerializeField] private GameObject waterPS;

    [SerializeField] private Transform waterPSPivot;

    [SerializeField] private Vector3 idleRotation;

    [SerializeField] private Vector3 pourRotation;

    [SerializeField] private float timeOfRotate;

    [SerializeField] private float fillSpeed;

    [SerializeField] private float fillDelay;

    /// <summary>
    /// The start and stop coroutines are kept so each can cancel the other's pending delayed steps.
    /// </summary>
    private Coroutine startPourCoroutine;
    private Coroutine stopPourCoroutine;

    /// <summary>
    /// Built once with auto-kill off. This lets it play forward on each start and backwards on each
    /// stop.
    /// </summary>
    private Tweener rotationTweener;

    private Mover mover;
    private SoupFill soupFill;
    private WaterCollision waterCollision;
    private ParticleSystem[] waterPSInstance;
    private Transform waterPSTransform;

    /// <summary>
    /// Set only after the start delay and cleared one second after a stop, so fill keeps rising
    /// during that second.
    /// </summary>
    private bool isPour;
    /// <summary>
    /// Running total of poured fill; this class only ever adds to it.
    /// </summary>
    private float fillAmount;

    /// <summary>
    /// Update eases the rig from the current position toward this target at one unit per second.
    /// </summary>
    private Vector3 targetPSPosition;
    private Vector3 currentPSPosition;

    private PhaseProgressBar progressBar;

    public Transform KettlePivot => kettlePivot;
    public float FillAmount => fillAmount;

    private void Awake()
    {
        mover = GetComponent<Mover>();
        soupFill = GetComponentInChildren<SoupFill>();
        waterCollision = GetComponentInChildren<WaterCollision>();
    }

    public void SetWaterPS(GameObject waterPS)
    {
        this.waterPS = waterPS;
    }

    public void SetProgressBar(PhaseProgressBar bar)
    {
        progressBar = bar;
    }

    public void Launch()
    {
        // Moves the kettle 3 units up and 2 units against its forward direction over one second.
        mover.MoveTo(transform.position + Vector3.up * 3f + transform.forward * -2f, 1f);
    }

    private void OnEnable()
    {
        waterCollision.OnEnter += StartPour;
        waterCollision.OnExit += StopPour;
        // LocalAxisAdd adds idleRotation to the current rotation. Playing forward tilts the
        // kettle, and playing backwards returns it to where it was when enabled.
        rotationTweener = transform.DOLocalRotate(idleRotation, timeOfRotate, RotateMode.LocalAxisAdd)
            .SetAutoKill(false)
            .Pause();

        // OnEnable instantiates whichever waterPS prefab is assigned at that moment. Each of the
        // four children is looked up by name, so a missing child makes GetComponent fail.
        waterPSInstance = new ParticleSystem[4];
        waterPSTransform = Instantiate(waterPS, waterPSPivot).transform;

        // Each child starts retracted at z = -kettlePSSize, with a scale of 1.
        var psPosition = new Vector3(0, 0, -kettlePSSize);
        var size = 1f;

        waterPSInstance[0] = waterPSTransform.Find("back").GetComponent<ParticleSystem>();
        waterPSInstance[0].transform.localPosition = psPosition;
        waterPSInstance[0].transform.localScale = new Vector3(size, 1, size);

        waterPSInstance[1] = waterPSTransform.Find("front").GetComponent<ParticleSystem>();
        waterPSInstance[1].transform.localPosition = psPosition;
        waterPSInstance[1].transform.localScale = new Vector3(size, 1, size);

        waterPSInstance[2] = waterPSTransform.Find("left").GetComponent<ParticleSystem>();
        waterPSInstance[2].transform.localPosition = psPosition;
        waterPSInstance[2].transform.localScale = new Vector3(size, 1, size);

        waterPSInstance[3] = waterPSTransform.Find("right").GetComponent<ParticleSystem>();
        waterPSInstance[3].transform.localPosition = psPosition;
        waterPSInstance[3].transform.localScale = new Vector3(size, 1, size);

        targetPSPosition = psPosition;
        // The target is the retracted depth. Update moves the rig root toward it from wherever the
        // root was instantiated.
        currentPSPosition = waterPSTransform.localPosition;
    }

    private void OnDisable()
    {
        waterCollision.OnEnter -= StartPour;
        waterCollision.OnExit -= StopPour;
        rotationTweener?.Kill();
    }

    private void Update()
    {
        // At one unit per second, travelling from -0.85 to 0 takes 0.85 seconds.
        currentPSPosition = Vector3.MoveTowards(currentPSPosition, targetPSPosition, Time.deltaTime * 1f);
        waterPSTransform.localPosition = currentPSPosition;
        if (!isPour)
            return;

        WaveData wave = progressBar ? progressBar.WaveData : null;
        // A wave phase needs a bar, a non-null wave and a wave that differs from its default
        // value.
        bool isWavePhase = progressBar ? (wave != null && !wave.Equals(default(WaveData))) : false;
        if (!isWavePhase || !progressBar.IsProgressReachedTarget())
            AddFillAmount();
        else
            DoWave();
    }

    private void DoWave()
    {
        // On the first wave frame this sets IsWaveBlock and snaps the visual to the wave target.
        // Later frames cap that target at the overheat maximum, zero addFill and report the target
        // as reached once fill passes the wave's minimum.
        bool isWaveBlock = progressBar.GetComponent<PhaseProgressBar>().IsWaveBlock;
        if (!isWaveBlock)
        {
            progressBar.GetComponent<PhaseProgressBar>().IsWaveBlock = true;
            soupFill.SetFill(progressBar.WaveData.targetTimeImage);
        }
        else
        {
            if (progressBar.WaveData.targetTimeImage > soupFill.SoupSubstanceData.MAX_OVERHEAT_FILL)
            {
                progressBar.WaveData.targetTimeImage = soupFill.SoupSubstanceData.MAX_OVERHEAT_FILL;
                progressBar.WaveData.usedBySubstanceData.addFill = 0f;
            }
            if (fillAmount >= Mathf.Clamp01(progressBar.WaveData.minFillValueToWaveTargetTime))
            {
                progressBar.GetComponent<PhaseProgressBar>().WaveTargetTimeReached();
            }
        }
        // The target is clamped to [0,1], so a target of 1.3 stops the pour at 1.
        if (fillAmount >=  Mathf.Clamp01(progressBar.WaveData.targetTimeImage))
            StopPour();
        else
            AddFillAmount();
    }

    private void AddFillAmount()
    {
        // Fill at or above the substance's overheat limit ends the pour instead of adding more.
        if (fillAmount >= soupFill.SoupSubstanceData.MAX_OVERHEAT_FILL)
        {
            StopPour();
            return;
        }
        // The step is rounded to two decimals. For example, fillSpeed 0.5 and deltaTime 0.016 give
        // 0.008, which becomes 0.01. Any product under 0.005 rounds to 0 and adds nothing that
        // frame.
        var fillAddition = (float)System.Math.Round(fillSpeed * Time.deltaTime, 2);
        fillAmount += fillAddition;
        progressBar.AddFill(fillAddition);
        soupFill.SetFill(fillAmount);
    }

    public void StartPour()
    {
        if (!progressBar)
            return;
        // Cancels a pending stop, so its delayed emission-off and isPour = false cannot land after
        // the pour restarts.
        if (stopPourCoroutine != null)
            StopCoroutine(stopPourCoroutine);
        startPourCoroutine = StartCoroutine(StartPourCoroutine());
    }

    private IEnumerator StartPourCoroutine()
    {
        // The tilt starts at once, while the rig and the fill wait fillDelay.
        rotationTweener.PlayForward();
        if(fillDelay > 0)
            yield return new WaitForSeconds(fillDelay);

        // A target of zero slides the rig out from its retracted depth.
        targetPSPosition = Vector3.zero;
        SetPSEmissionActive(true);
        isPour = true;
    }

    public void StopPour()
    {
        // Cancels a pending start, so its delay cannot switch pouring back on after the stop.
        if (startPourCoroutine != null)
            StopCoroutine(startPourCoroutine);
        stopPourCoroutine = StartCoroutine(StopPourCoroutine());
    }

    private IEnumerator StopPourCoroutine()
    {
        rotationTweener.PlayBackwards();

        targetPSPosition = new Vector3(0, 0, -kettlePSSize);

        // Emission and isPour stay on for this second while the rig retracts, so Update keeps
        // adding fill meanwhile.
        yield return new WaitForSeconds(1f);

        SetPSEmissionActive(false);
        isPour = false;
    }

    private void SetPSEmissionActive(bool active)
    {
        foreach (var ps in waterPSInstance)
        {
            // The emission module writes through to its particle system, so setting enabled on the
            // copy takes effect.
            var emission = ps.GetComponent<ParticleSystem>().emission;
            emission.enabled = active;
        }
    }
}
