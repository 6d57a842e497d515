/*
 * Runs the noodle press. Launch gathers the child extruders, gives each one the noodle data and
 * shows the on-screen button; then Update starts every extruder while the middle mouse button is
 * held and drains a dough meter from full to empty. When the meter reaches zero, OnEndOfFuel stops
 * squeezing, hides the button and calls the completion callback passed to Launch. SetNoodleData
 * and SetupProgressBar are expected before Launch, since Launch copies the data and both Update
 * and OnEnable write to the progress bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class NoodlesMachine : MonoBehaviour
{
    private float fuelAmount;
    /// <summary>
    /// Percent of dough used, from 0 to 100. libraValue is the remaining fraction, 1 minus
    /// fillerAmount/100, and starts full at 1.
    /// </summary>
    private float fillerAmount;
    private float libraValue = 1f;

    [SerializeField]
    private float fuelConsumption;

    [SerializeField]
    private float oneNoodleSegmentWeightWok;

    [SerializeField]
    private float oneNoodleSegmentWeightPlate;

    public static float oneNoodleSegmentWeightSoup;

    private float oneNoodleSegmentWeight;

    [SerializeField]
    private Transform noodlesParent;

    [SerializeField]
    private GameObject noodlePrefab;

    [SerializeField]
    private Filler filler;

    private Action OnCompleteAction;

    private bool isSqueezing;

    private List<NoodleExtruder> noodles;

    private WidgetNoodlesButton widgetNoodlesButton;

    private Bounds wokMRBounds;

    private NoodleData noodleData;

    private PhaseProgressBar _phaseProgressBar;

    /// <summary>
    /// Set by Launch; until then OnEnable does nothing, so the enable done by SetupProgressBar does
    /// not start the extruder early.
    /// </summary>
    private bool isEnabled;

    private bool isButtonShowed;

    public float LibraValue
    {
        get { return libraValue; }
    }

    public Filler Filler
    {
        get { return filler; }
    }

    public void SetupProgressBar(PhaseProgressBar progressBar)
    {
        _phaseProgressBar = progressBar;

        // Enabling the component fires OnEnable only if it was disabled; the bar is activated on
        // the next line either way.
        enabled = true;

        _phaseProgressBar.Activate(libraValue);
    }

    private void OnEnable()
    {
        if (isEnabled)
        {
            _phaseProgressBar.Activate(libraValue);
            ActivateExtruder();
        }
    }

    private void OnDisable()
    {
        // Returns early when Launch never ran, since noodles and the button are both set there.
        if (noodles == null)
            return;

        if (widgetNoodlesButton == null)
            return;

        foreach (var noodle in noodles)
        {
            noodle.isActiveExtrude = false;

            if (noodle != null)
                Destroy(noodle);
        }
    }

    public void SetNoodleData(NoodleData noodleData)
    {
        this.noodleData = noodleData;
    }

    private IEnumerator GeneratingNoodles()
    {
        GameObject noodleObject;

        while (true)
        {
            yield return null;

            noodleObject = Instantiate(noodlePrefab, noodlesParent);
            noodleObject.SetActive(false);

            var noodleExtruder = noodleObject.GetComponent<NoodleExtruder>();
            noodles.Add(noodleExtruder);
            noodleExtruder.isMarkedLineVisible = true;

            noodleExtruder.noodlePhysic.noodleData = noodleData;
            noodleExtruder.noodleRender.GetComponent<MeshRenderer>().sharedMaterial =
                Resources.Load<Material>("Materials/NoodleMaterial");

            widgetNoodlesButton.RecanculateCorner();
        }
    }

    public void Launch(Action OnCompleteAction)
    {
        // The true argument lets the search find the button even while its object is inactive.
        widgetNoodlesButton = FindObjectOfType<WidgetNoodlesButton>(true);
        widgetNoodlesButton.OnActivated();
        isButtonShowed = true;
        noodles = new List<NoodleExtruder>(GetComponentsInChildren<NoodleExtruder>());
        noodles.ForEach(noodle => noodle.noodlePhysic.noodleData = noodleData);
        wokMRBounds = GetComponent<MeshRenderer>().bounds;
        gameObject.SetActive(true);
        isEnabled = true;
        this.OnCompleteAction = OnCompleteAction;

        // HideTutorial stores Convert.ToInt32(true), which is 1, so once the tutorial has been
        // finished the button is hidden right away on later launches.
        var isTutorialComplete = Convert.ToBoolean(PlayerPrefsWrapper.LoadValue(PlayerPrefsAttributes.NoodleTutorial));

        if (isTutorialComplete)
            HideTutorial();
    }

    private void ActivateExtruder()
    {
        gameObject.SetActive(true);

        widgetNoodlesButton.Activate();
    }

    private void SetSqueezing(bool isSqueezing)
    {
        this.isSqueezing = isSqueezing;
        // Every extruder starts or stops together, and the machine sound loops for as long as
        // squeezing lasts.
        noodles.ForEach(noodle => noodle.Extrude(isSqueezing));

        if (isSqueezing)
            AudioManager.Instance.Play(AudioData.machineMove, this);
        else
            AudioManager.Instance.Stop(AudioData.machineMove, this);
    }

    private void Update()
    {
        // Mouse button 2 is the middle button.
        if (Input.GetMouseButtonDown(2))
        {
            SetSqueezing(true);
        }

        // Release stops squeezing, and hides the tutorial button while it is shown.
        if (isSqueezing)
        {
            if (Input.GetMouseButtonUp(2))
            {
                if (isButtonShowed)
                    HideTutorial();
                SetSqueezing(false);
            }
        }

        // Squeezing uses up fuelConsumption percent of the dough a second; the bar shows what is out.
        if (isSqueezing)
        {
            // With fuelConsumption 25, holding for 4 seconds brings fillerAmount to 100 and
            // libraValue to 0; Min keeps the amount from passing 100.
            fillerAmount = Mathf.Min(100f, fillerAmount + fuelConsumption * Time.deltaTime);
            libraValue = 1 - fillerAmount / 100;
            _phaseProgressBar.UpdatePgrogressBar(fillerAmount / 100);
        }

        // The filler graphic mirrors the remaining dough, the same value as libraValue.
        filler.fillAmount = 1 - fillerAmount / 100;

        fuelAmount = libraValue;

        // Once the meter is empty, OnEndOfFuel ends the phase.
        if (fuelAmount <= 0)
            StartCoroutine(OnEndOfFuel());
    }

    private void EndPhase()
    {
        GetComponent<ParticleSystem>()
            .Play();

        var cachTransform = transform;

        Sequence sequence = DOTween.Sequence();

        for (var i = 0; i < cachTransform.childCount; i++)
        {
            var child = cachTransform.GetChild(i);

            if (child.CompareTag(TagAttributes.MainCamera))
                continue;

            sequence.Join(child.DOScale(0, 0.3f)
                    .SetEase(Ease.InBack));

            sequence.Join(child.DOLocalRotate(new Vector3(transform.localEulerAngles.x,
                        transform.localEulerAngles.y + 180,
                        transform.localEulerAngles.z), 0.3f)
                    .SetEase(Ease.InBack))
                .Join(DOVirtual.DelayedCall(0.2f, delegate { SetNoodlesToWok(); }));
        }

        sequence.Join(transform.DOScale(0, 0.3f)
                .SetEase(Ease.InBack))
            .Join(transform.DOLocalMove(Vector3.down, 0.3f)
                .SetEase(Ease.InBack))
            .Join(transform.DOLocalRotate(new Vector3(transform.localEulerAngles.x,
                        transform.localEulerAngles.y + 180,
                        transform.localEulerAngles.z), 0.3f)
                .SetEase(Ease.InBack))
            .Join(DOVirtual.DelayedCall(0.8f, delegate { gameObject.SetActive(false); }));

        widgetNoodlesButton.gameObject.SetActive(false);
    }

    private void SetNoodlesToWok()
    {
        var filteredNoodles = noodles.FindAll(noodle => noodle.GetComponent<NoodleExtruder>().isNoodleInWok);

        foreach (var noodle in filteredNoodles)
        {
            noodle.SetNoodlesToWok(wokMRBounds);
            noodle.noodlePhysic.ActiveFreezeTimer();
        }
    }

    /// <summary>
    /// Records the tutorial as done, so later Launch calls skip the button.
    /// </summary>
    private void HideTutorial()
    {
        isButtonShowed = false;
        widgetNoodlesButton.gameObject.SetActive(false);

        PlayerPrefsWrapper.SaveValue(PlayerPrefsAttributes.NoodleTutorial, Convert.ToInt32(true));
    }

    private IEnumerator OnEndOfFuel()
    {
        // Waiting for the end of the frame lets the current frame finish before squeezing is
        // switched off.
        yield return new WaitForEndOfFrame();

        if (isSqueezing)
        {
            SetSqueezing(false);
        }

        // If the machine was deactivated in the meantime, the button and the callback are left
        // alone.
        if (!gameObject.activeInHierarchy)
            yield break;

        yield return new WaitForSeconds(0.4f);

        widgetNoodlesButton.gameObject.SetActive(false);

        // NoodlesPhase passes its OnComplete here, which deactivates this machine.
        if (OnCompleteAction != null)
            OnCompleteAction.Invoke();
    }

    private void OnDrawGizmos()
    {
        if (noodles == null)
            return;

        foreach (var noodle in noodles)
        {
            foreach (var chain in noodle.noodlePhysic.chains)
            {
                Gizmos.color = chain.isBroken ? Color.yellow : Color.cyan;

                // Each chain's sphere is lifted above the physics object by the floor of that
                // object's distance from the world origin. At (3, 4, 0) the distance is 5, so y
                // becomes 9.
                var count = Mathf.FloorToInt(noodle.noodlePhysic.transform.position.magnitude);

                var y = noodle.noodlePhysic.transform.position.y + count;

                var position = noodle.noodlePhysic.transform.position;
                position.y = y;

                Gizmos.DrawSphere(position, chain.data.strip);
            }
        }
    }
}
