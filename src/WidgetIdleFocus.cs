/*
 * Shows and hides tutorial hint panels over the idle screen and can flash a tap hint after a spell
 * of inactivity. Show and Hide switch the whole object and do so only when asked for the immediate
 * case. The tap hint runs as a cycle: DelayedShowingInfo unsubscribes ShowInfoDelayed from
 * OnTapEnded, waits until input is active plus the configured idle period, flashes the tap panel,
 * then subscribes the handler again. The next ended tap therefore starts the next cycle, but only
 * while _isInTutorialProcess is true. Tutorial saves are refreshed whenever the app pauses,
 * resumes or quits.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WidgetIdleFocus : MonoBehaviour, IScreenElement {

   
    #region serialized

   
    [SerializeField]
    private RectTransform _infoPanel;

    [SerializeField]
    private RectTransform _tapInfoPanel;

    [SerializeField]
    private RectTransform _finishInfoPanel;

    [SerializeField]
    private RectTransform _progressBarInfo;

    [SerializeField]
    private float _transitionTime = 2f;

    [SerializeField]
    private RectTransform _finger;

    #endregion serialized

    #region properties and fields

    private ObjectFocuser _objectFocuser;
    private GameObject _firstFocusItem;
    private bool _isInTutorialProcess;
    private bool _isTutorialMoneyFocusShowed;
    private bool _isTutorialTableFocusShowed;
    private bool _isTutorialMoneyFocusExitShowed;
    private bool _isTutorialBarFocusShowed;
    private GameObject _barFocus;

    public RectTransform Finger => _finger;

    #endregion properties and fields

    /// <summary>
    /// With immediately false nothing happens and the object keeps its active state.
    /// </summary>
    public void Hide(bool immediately) {

        if (immediately) {

            gameObject.SetActive(false);
        }
    }

    public void ActivateBarFocus() {
        StartCoroutine(BarFocus());
    }

    /// <summary>
    /// Up to its first yield a coroutine runs inside StartCoroutine. With the default true, the
    /// info panel is therefore switched on and off in that same call, and only the bar info stays
    /// visible. With false, the info panel stays up for one second.
    /// </summary>
    private IEnumerator BarFocus(bool imideateFocus = true) {

        _progressBarInfo.gameObject.SetActive(true);
        _infoPanel.gameObject.SetActive(true);

        if (imideateFocus) {

        } else {
            yield return new WaitForSeconds(1f);
        }

        _infoPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// With true it waits the offline tutorial inactive period before ending, and with false it
    /// ends at once.
    /// </summary>
    private IEnumerator FinishTutorial(bool imideateFocus = true) {

        if (imideateFocus) {
            yield return new WaitForSeconds(GlobalContext.Settings.OfflineTutorialInactivePeriod);
        }
    }

    public void Show(bool immediately) {
        if (immediately) {

            gameObject.SetActive(true);
        }
    }

    #region Tutorials process

    public void StartTutorialFocus(GameObject focusItem1, GameObject focusObject, Image focusItem2, GameObject focusItem3) {

        StartCoroutine(FocusCoroutine(focusItem1, focusObject, focusItem2, focusItem3));
    }

    #endregion Tutorials process

    public void SetFocusToObject(GameObject focusObject, Image additionalObject = null, bool immediatly = false,  Action OnHideObjects = null, bool extraPulse = false) {
    }

    /// <summary>
    /// Handler for InputService.OnTapEnded; its argument is ignored.
    /// </summary>
    private void ShowInfoDelayed(bool isDelayed) {
        if (_isInTutorialProcess) {
            StartCoroutine(DelayedShowingInfo());
        }
    }

    private IEnumerator DelayedShowingInfo() {

        bool isShowedInfo = false;

        // Removing the handler first stops further taps from starting parallel cycles. It is added
        // back only after the panel has been shown and hidden.
        GlobalContext.Context.InputService.OnTapEnded -= ShowInfoDelayed;

        while (isShowedInfo == false) {
            // While input is inactive the loop only waits frame by frame, so the idle period
            // starts once input is active.
            if (GlobalContext.Context.InputService.IsActive == false) {
                yield return null;
                continue;
            }
            yield return WaitFor(GlobalContext.Settings.OfflineTutorialInactivePeriod);

            if (_isInTutorialProcess) {
                // If the panel is already visible, or the tutorial is not in progress,
                // isShowedInfo stays false and the loop waits another full period.
                if (_tapInfoPanel.gameObject.activeSelf == false) {
                    _tapInfoPanel.gameObject.SetActive(true);
                    isShowedInfo = true;

                    yield return WaitFor(_transitionTime);
                    _tapInfoPanel.gameObject.SetActive(false);

                    yield return null;

                    GlobalContext.Context.InputService.OnTapEnded += ShowInfoDelayed;
                }
            }
        }
    }

    /// <summary>
    /// Adds up Time.deltaTime once per frame, so it follows scaled time and stalls while the time
    /// scale is 0. A time of 0 or less ends at once. For example, 2 seconds at 60 fps takes about
    /// 120 frames.
    /// </summary>
    private IEnumerator WaitFor(float time) {
        float innerTimer = 0;
        while (innerTimer < time) {
            innerTimer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        yield break;
    }

    #region Private methods

   
    private IEnumerator FocusCoroutine(GameObject focusItem1, GameObject focusObject, Image focusItem2, GameObject focusItem3) {

        yield return null;
    }

    #endregion Private methods

    /// <summary>
    /// OnApplicationPause fires with true on pause and false on resume, so saves are refreshed in
    /// both cases.
    /// </summary>
    private void OnApplicationPause(bool pause) {
        UpdateTutorialSaves();
    }

    private void OnApplicationQuit() {
        UpdateTutorialSaves();
    }

    #region Data

    private void UpdateTutorialSaves() {
        
    }

    #endregion Data

}

 #region Support classes

/// <summary>
/// Holds a RectTransform and its parent, exposed read-only.
/// </summary>
public class FocusItem {

    #region fields

    private RectTransform _item;

    private RectTransform _parent;

    #endregion fields

    #region properties and fields

    public RectTransform Item => _item;
    public RectTransform Parent => _parent;

    #endregion properties and fields

    public void SetAsFocused(RectTransform focusPanel) {
    }

    public void Reset() {
    }
}

#endregion Support classes
