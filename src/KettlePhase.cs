/*
 * Runs the soup phase. Launch builds a container holding a progress bar and a kettle placed at the
 * end of a Bezier path. It then parents the main camera to a fixed point and lowers it. When the
 * camera move completes, the kettle is linked to the substance data and the bar, then moved along
 * the path for the substance's time. One second after that move stops, the bar starts. The bar's
 * completion sends the kettle off, stops the cooking sound and invokes the Launch callback.
 * SetKettle must run before Launch.
 */
using Common;
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;

public class KettlePhase : MonoBehaviour
{
    private Action OnCompleteAction;

    [SerializeField] private GameObject kettlePrefab;
    [SerializeField] private SoupSubstanceData soupSubstanceData;
    [SerializeField] private PhaseProgressBar phaseProgressBarPrefab;
    private PhaseProgressBar phaseProgressBar;
    private Kettle kettle;
    private Mover mover;

    public SoupSubstanceData SoupSubstanceData => soupSubstanceData;

    public void SetKettle(GameObject kettlePrefab, SoupSubstanceData soupSubstanceData, PhaseProgressBar progressBarPrefab = null)
    {
        this.kettlePrefab = kettlePrefab;
        // A null bar prefab keeps the serialized one.
        phaseProgressBarPrefab = progressBarPrefab ?? phaseProgressBarPrefab;
        this.soupSubstanceData = soupSubstanceData;
    }

    private IEnumerator PhasePlayTime()
    {
        yield return new WaitForSecondsRealtime(soupSubstanceData.minHoldTime);
    }

    public void Launch(Action OnCompleteAction)
    {
        // Adds a MoveMouseGiver if there is none, and disables it for this phase.
        gameObject.GetOrAddComponent<MoveMouseGiver>().enabled = false;
        this.OnCompleteAction = OnCompleteAction;
        // The path begins 27 units along world z from this object.
        var position = transform.position + new Vector3(0, 0, 27);

        var path = new BeziePath(
            position,
            position + new Vector3(0, 7.95f, 25f),
            position + new Vector3(0, 14.65f, 8.45f),
            position + new Vector3(0, 13.92f, -5.4f),
            position + new Vector3(0, 13.92f, -17.4f)
        );
        var container = Instantiate(new GameObject(), transform.parent, false);
        container.name = "kettle container";

        //progress bar
        phaseProgressBar = Instantiate(phaseProgressBarPrefab, container.transform, false);
        //end

        //kettle
        var kettleObject = Instantiate(kettlePrefab, container.transform, false);
        // The kettle appears at the path's last point. Its relative tween then drifts it 100 units
        // along local z over 20 seconds.
        kettleObject.transform.position = path.GetLastPoint();
        kettleObject.transform.DOLocalMove(new Vector3(0, 0, 100), 20).SetRelative();
        //end

        var cameraPoint = new GameObject("camera point");
        cameraPoint.transform.position = new Vector3(0f, 11.87f, -22.86f);
        cameraPoint.transform.rotation = Quaternion.Euler(new Vector3(40f, -30f, 0));

        Camera.main.transform.SetParent(cameraPoint.transform, false);
        Camera.main.transform.DOMoveY(-20.67f, 1f).SetRelative().OnComplete(() => {
            var time = soupSubstanceData.time;

            kettle = container.GetComponentInChildren<Kettle>();
            // Stores the kettle's soup object in the shared substance data.
            // SoupSurvingStartPhaseData later reads it to place the dish.
            soupSubstanceData.soupInstance = kettle.GetComponentInChildren<SoupFill>().gameObject;
            kettle.SetWaterPS(soupSubstanceData.substanceInstance[EffectType.WaterParticle]);
            kettle.SetProgressBar(phaseProgressBar);
            mover = kettle.GetComponent<Mover>();
            Action activateProgressBar = null;
            // The handler unsubscribes itself, so the bar is started once even if the mover stops
            // again.
            activateProgressBar = () => {
                mover.OnStop -= activateProgressBar;
                StartCoroutine(ActivateProgressBar());
            };
            mover.OnStop += activateProgressBar;
            mover.MoveTo(path, time, (progress) => {
                // At each step the kettle is turned to the path's angle at the current progress.
                kettle.transform.rotation = Quaternion.Euler(path.GetPointAngle(progress, Vector3.up));
            });
        });
    }

    private IEnumerator ActivateProgressBar()
    {
        // Subscribes before IsProgress is set, so no completion is missed.
        phaseProgressBar.OnComplete += OnComplete;
        yield return new WaitForSeconds(1f);
        phaseProgressBar.IsProgress = true;
    }

    private void OnComplete()
    {
        kettle.Launch();
        // Unsubscribes so a repeated completion cannot launch the kettle or the callback twice.
        phaseProgressBar.OnComplete -= OnComplete;

        AudioManager.Instance.StopSound(AudioData.LongVarka);

        OnCompleteAction?.Invoke();
    }
}
