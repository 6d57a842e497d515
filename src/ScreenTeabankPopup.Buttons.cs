/*
 * Popup whose buttons pay out the tea bank or run the x3 action; closing it unpauses audio and
 * goes to the start-game screen.
 */
using DG.Tweening;
using Lean.Pool;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelneRen;

public partial class ScreenTeabankPopup : MonoBehaviour, IScreenElement
{
    public void CloseScreen()
    {
        AudioListener.pause = false;
        UIScreens.Instance.GoToScreen(TypeScreen.START_GAME, false);
    }

    void IScreenElement.Prepare()
    {

    }

    //Btn Get Reward
    public void OnClickGetReward()
    {
        // Pays the bank out once.
        contrack.ClearBank(1);
    }

    /// <summary>
    /// Shares its behaviour with the x3 button handler.
    /// </summary>
    public void OnClickUpdate()
    {
        OnX3Click();
    }


    [SerializeField] private Image bg;
    [SerializeField] private TeaBank contrack;
}
