/*
 * Shows the room view through RoomShower on prepare and hides it on close, and holds a countdown
 * coroutine that drives a reward bar and its label.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelneRen;

public partial class ScreenRoom : MonoBehaviour, IScreenElement
{
    [SerializeField] private Slider normalBar;
    [SerializeField] private TMP_Text normalBarText;

    public void CloseScreen()
    {
        RoomShower.Instance.HideRoom();
        UIScreens.Instance.Pop();
    }

    void IScreenElement.Prepare()
    {
        RoomShower.Instance.ShowRoom();
    }

    #region Popup

    /// <summary>
    /// Each frame subtracts the frame time, shows the remaining whole seconds and tweens the bar to
    /// the elapsed fraction; with 30 s left of 120 the bar starts near 0.75 and reaches 1 as t hits
    /// 0.
    /// </summary>
    IEnumerator ShowPopup(float remainTime, float totalTime)
    {
        float t = remainTime;
        while (t > 0)
        {
            yield return null;
            t -= Time.deltaTime;
            normalBarText.text = "nhận thưởng sau " + GameHelper.ConvertSecondToHourMinSecond((int)t);
            normalBar.DOValue(1 - t / totalTime, Time.deltaTime);
        }
    }

    #endregion
}
