/*
 * Fills a slider and moves a marker image up to a target progress after a 2 s delay, then asks
 * GameController to advance the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VelneRen;

public partial class ScreenProgress : MonoBehaviour, IScreenElement
{
    public void StartLoading( float targetProgress)
    {
        StartCoroutine(LoadingImage(targetProgress));
        
    }
    IEnumerator LoadingImage(float targetProgress)
    {
        yield return new WaitForSeconds(2);
        // Steps of 0.025 every 0.025 s; from 0 to 0.5 that is 20 steps, after which both are
        // snapped to the exact target. The marker x is progress times 380, so 0.5 puts it at 190.
        // If the slider already meets the target, the loop is skipped.
        for (var i = slider.value; i < targetProgress; i += 0.025f)
        {
            imagePipe.rectTransform.anchoredPosition =
                new Vector3(slider.value * 380, -18, 0);
            slider.value = i;
            yield return new WaitForSeconds(0.025f);
        }
        imagePipe.rectTransform.anchoredPosition =
            new Vector3(targetProgress * 380, -18, 0);
        slider.value = targetProgress;

        yield return Yielders.Get(0.25f);
        GameController.Instance.IncreaseLevel();
    }
    [SerializeField] private Slider slider;
    [SerializeField] private Image imagePipe;
}
