using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelneRen;

public partial class ScreenTeabankPopup : MonoBehaviour, IScreenElement
{
    public void CloseScreen()
    {
        // Resumes audio before returning to the loading screen.
        AudioListener.pause = false;
        UIManager.Instance.ShowScreen(UIConstants.OFFLINE_LOADING_SCREEN, false);
    }

    void IScreenElement.Prepare()
    {

    }

    //Btn Get Reward
    public void OnClickGetReward()
    {
        // Pays the reward that Show() returns.
        GameController.PlayMoney(contrack.Show().Reward);
    }

    public void OnClickUpdate()
    {
        contrack.GetNewReward();
    }


    [SerializeField] private Image bg;
    [SerializeField] private TeaBank contrack;
}
