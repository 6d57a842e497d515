/*
 * Runs the nigiri extrusion phase. Prepare spawns the level at the origin and gives it the
 * extruder. Launch registers the phase, starts the extruder and a progress bar, and turns on
 * per-frame checks about 0.3 s later. Each frame Update tints the level's tubes by the bar's time,
 * and stops on input over a plate or when the bar reports its exception area. Stopping waits for
 * the extruder, scores the level and raises OnComplete. Prepare must run before Launch, because
 * Update reads the level.
 */
using MoreMountains.NiceVibrations;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NigiriPhase : MonoBehaviour, IOrder
{
    public event System.Action OnComplete;

    [SerializeField] public ExtruderMachine extruderMachine;
    
    [SerializeField] public NigiriLevel level;
    
    bool isLaunch;
    
    //effect positions
    [SerializeField] Transform _effectSpawnPoint;
    [SerializeField] Transform _effectCreatePoint;
    
    [SerializeField] PhaseProgressBar _phaseProgressBarPrefab;
    
    [SerializeField] LayerMask _layerMask;
    
    bool _isOverPlate;
    
    ExtruderShapeData _extruderShapeData;
    
    PhaseProgressBar _phaseProgressBar;
    
    int result = 0;

    public bool IsAccount => true;

    /// <summary>
    /// Sum of the fit position's distances to both ends of the judge area, written by
    /// CalculateResult.
    /// </summary>
    float lastCalcualteResult = 0;
    
    public OrderPhaseType PhaseType 
        => OrderPhaseType.Nigiri;
    
    public ExtruderShapeData ExtruderShapeData
        => _extruderShapeData;
    
    public Transform EffectCreatePoint
        => _effectCreatePoint;

    public void Prepare(GameObject levelPrefab)
    {
        //instantiate area
        var level_object = Instantiate(levelPrefab);
        level_object.transform.position = Vector3.zero;
        level = level_object.GetComponent<NigiriLevel>();
        level.extruder = extruderMachine.extruder;
        // The extruder is assigned before level.Prepare so the level can use it, and
        // CreateSpawnEffect then reads the prepared level's scalableFX.
        level.Prepare();
        
        CreateSpawnEffect();
    }
    
    public void Launch()
    {
        Order.Register(this);

        extruderMachine.Prepare(this);
        extruderMachine.Launch();
        
        _phaseProgressBar = 
                Instantiate(_phaseProgressBarPrefab,GameStatics.InGameCanvas);

        // Recording starts 0.1 s after launch, and 0.2 s later ActivateProgressBar enables the
        // Update checks.
        StartCoroutine(initBar());
        
        IEnumerator initBar()
        {
            yield return new WaitForSeconds(0.1f);
            _phaseProgressBar.IsStartRecord = true;
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(ActivateProgressBar());
        }
    }
    
    public void SetupShapeData(ExtruderShapeData extruderShapeData)
    {
        _extruderShapeData = extruderShapeData;
    }

    IEnumerator ActivateProgressBar()
    {
        isLaunch = true;
        yield return StartCoroutine(PrepareNigiri());
    }

    void CreateSpawnEffect()
    {
        var spawnEffect =  PhaseItem.CreateEffect(
                            GameStatics.CreateObjectFX, 
                            "FX_Fish_Curvy", _effectSpawnPoint.position);
        
        spawnEffect.transform.rotation = Quaternion.Euler(_effectSpawnPoint.rotation.eulerAngles);
        spawnEffect.transform.localScale = level.scalableFX ? new Vector3(0.95f, 0.95f, 0.95f) : Vector3.one;
    }
    
    private void Update()
    {
        if (isLaunch)
        {
            
            float time = _phaseProgressBar.GetTimeFormat();
            // Time is divided by 100 to match the judge area's range. For example, time 45 gives
            // 0.45, which with an area of (0.4, 0.6) shows the perfect material, but only while
            // the perfect-areas setting is on.
            if (
                (GameSettings.O_PERFECT_AREAS_ACTIVE && 
                (time / 100f) >= level.uiSlider.m_JudgeArea.Value.x) &&
                (time / 100f) <= level.uiSlider.m_JudgeArea.Value.y)
            {
                foreach (ExtrudedTube fish in level.extrudedTubes)
                    fish.PerfectHitMineMaterial();
            }
            else
            {
                foreach (ExtrudedTube fish in level.extrudedTubes)
                    fish.BaseHitMaterial();
            }

            // A downward ray from the extruder is tested against each plate's bounds, centred on
            // the plate's current position.
            _isOverPlate = level.plates.Exists(plate => plate.IntersectRay(new Ray(level.extruder.transform.position, Vector3.down)));

            if (InputController.Instance.GetInput() && _isOverPlate)
            {
                // Start animation 
                StartCoroutine(DoStop());
                // Returning skips the exception check, so only one stop starts in this frame.
                return;
            }
            
            if (_phaseProgressBar.IsExceptionArea(
                    level.uiSlider.m_JudgeArea.Value.x, 
                    level.uiSlider.m_JudgeArea.Value.y))
            {
                _phaseProgressBar.Blink();
                // Start animation 
                StartCoroutine(DoStop());
            }
        }
    }

    IEnumerator DoStop()
    {
        yield return new WaitForEndOfFrame();
        AudioEffectPlayer.Instance.StopFX.Play();
        // Runs at the end of the frame in which Update started this stop, so the next Update sees
        // isLaunch false and starts no second stop.
        isLaunch = false;
        yield return StartCoroutine(extruderMachine.Stop());
        // Scoring runs only after the extruder has finished stopping, and before listeners hear
        // OnComplete.
        GetResult();
        OnComplete?.Invoke();
    }

    IEnumerator PrepareNigiri()
    {
        // Update is already running at this point, so tinting and stop checks work while the input
        // canvas is still activating.
        level.enableTimer = true;
        
        if (level.inputCanvas != null)
            yield return StartCoroutine(level.inputCanvas.ActiveCanvas());
        else
        {
            // Without a canvas on the level, the first one found in the scene is used; if there is
            // none, the slider and phase start at once.
            var ctrl = GameObject.FindObjectOfType<InputCanvasController>();
            if (ctrl != null)
                yield return StartCoroutine(ctrl.ActiveCanvas());
        }
        
        level.uiSlider.ActivesUIObject();
        level.StartPhase();
    }
    
    public void CalculateResult()
    {
        // Skipped when the slider or extruder is missing, which leaves the previous value. Inside
        // the area the sum equals its width: with (0.4, 0.6), fit 0.5 gives 0.1 + 0.1 = 0.2, while
        // fit 0.7 gives 0.3 + 0.1 = 0.4.
        if(level.uiSlider!= null && level.extruder!=null)
            lastCalcualteResult = 
                Mathf.Abs(level.extruder.lastFitPosition - level.uiSlider.m_JudgeArea.Value.x) + 
                Mathf.Abs(level.extruder.lastFitPosition - level.uiSlider.m_JudgeArea.Value.y);
    }

    public void CheckPerfect()
    {
       level.swingingBarrier.CheckPerfect();
    }
    
    public int GetResult()
    {
        // The score comes from the level and is also kept in result.
        result = level.calculateNigiri();
        return result;
    }
}
