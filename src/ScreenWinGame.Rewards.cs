/*
 * Runs the win-screen reward sequence. Prepare hides the result items and the third child, then
 * ShowCoin pops six star coins, plays the result effect, creates the star and run-speed objects
 * and scales the third child in. It then works out the coin reward, pops ten coins whose callbacks
 * count the label up, and credits the total. CloseScreen stops that coroutine and kills tweens on
 * the coin and star images before hiding the screen.
 */
using System.Collections;
using System.Collections.Generic;
using Coffee.UIExtensions;
using DG.Tweening;
using PvZ.Utils;
using UnityEngine;
using UnityEngine.UI;
using VelneRen;

public partial class ScreenWinGame : MonoBehaviour, IScreenElement
{
    public void CloseScreen()
    {
        // Coroutines are stopped first so that no new tweens start after the kills below.
        StopAllCoroutines();
        foreach (var coin in starCoin)
        {
            DOTween.Kill(coin.transform);
        }

        foreach (var coin in coins)
        {
            DOTween.Kill(coin.transform);
        }

        foreach (var star in stars)
        {
            DOTween.Kill(star.transform);
        }

        UIScreens.Instance.HideCurrentScreen();
    }

    void IScreenElement.Prepare()
    {
        foreach (var resultStar in resultItems)
        {
            resultStar.SetActive(false);
            resultStar.transform.localScale = Vector3.zero;
        }

        // Child index 2 is hidden here and scaled back in by ShowCoin, so reordering the children
        // changes which object this affects.
        transform.GetChild(2).localScale = Vector3.zero;
        StartCoroutine(ShowCoin());
    }


    IEnumerator ShowCoin()
    {
        yield return Yielders.Get(3.1F);
        
        var flyCoinList = new List<Image>(starFlyCoins);
        for (var i = 0; i < 6; i++)
        {
            var coin = starFlyCoins[i % starFlyCoins.Count];
            flyCoinList.Remove(coin);

            coin.rectTransform.localScale = Vector3.zero;
            coin.gameObject.SetActive(true);

            // Staggered by 0.15 s per coin: coin 5 starts at 0.75 s, grows for 0.25 s, holds for
            // 0.15 s and shrinks for 0.25 s.
            _sequencePool.Spawn().AppendInterval(0.15f * i).Append(coin.rectTransform.DOScale(Vector3.one, 0.25f))
                .AppendInterval(0.15f).Append(coin.rectTransform.DOScale(Vector3.zero, 0.25f));
            
        }

        resultEffect.gameObject.SetActive(true);
        resultEffect.Play();

        yield return Yielders.Get(1F);
        GameController.Instance.CreateStar();
        GameController.Instance.CreateRunSpeed();

        transform.GetChild(2).DOScale(Vector3.one, 0.25f);

        yield return Yielders.Get(1.75f);
        
        var coinList = new List<Image>(coins);
        // The base reward gains 25 per level when the progress bar is used, and 100 while the
        // battle pass is active at level 20 or below, which also adds 50 experience and saves. For
        // example, base 200, level 4 and an active pass give 200 + 100 + 100 = 400.
        int totalReward = reward;
        if (hasProgressBar)
        {
            totalReward += PlayerData.Instance.level * 25;
        }

        if (PlayerData.Instance.battlePass.Value.State && PlayerData.Instance.battlePass.Value.Level <= 20)
        {
            totalReward += 100;
            PlayerData.Instance.battlePass.Value.AddExperience(50);
            PlayerData.Instance.battlePass.Save();
        }

        int shownReward = 0;
        for (var i = 0; i < 10; i++)
        {
            var coin = coins[i % coins.Count];
            coinList.Remove(coin);

            coin.rectTransform.localScale = Vector3.zero;
            coin.gameObject.SetActive(true);


            _sequencePool.Spawn().AppendInterval(0.05f * i).Append(coin.rectTransform.DOScale(Vector3.one, 0.25f))
                .AppendInterval(0.15f).Append(coin.rectTransform.DOScale(Vector3.zero, 0.25f))
                .AppendInterval(0.05f)
                .AppendCallback(() =>
                {
                    // All callbacks share shownReward and fire in index order, since later coins
                    // have longer delays. Each adds ceil(total / 10), capped at the total; for
                    // 1234 that is 124 a step, so the ninth shows 1116 and the tenth 1234.
                    shownReward = Mathf.Min(shownReward + Mathf.CeilToInt(totalReward / 10F), totalReward);
                    rewardText.text = shownReward.ToString("N0");
                });
        }

        yield return Yielders.Get(0.05F);


        // Runs 0.05 s after the coin sequences are created, while they still play for up to about
        // 1.15 s, so the credit does not wait for the label count to finish.
        GameController.PlayMoney(totalReward);
    }

    [SerializeField] private Image bg;
    [SerializeField] private TMPro.TextMeshProUGUI rewardText, maxBloodText, remainBloodText;

    [SerializeField] private List<GameObject> resultItems;
    [SerializeField] private List<Image> coins;
    [SerializeField] private List<Image> starFlyCoins;
    [SerializeField] private List<Image> starCoin;
    [SerializeField] private List<Image> stars;
    [SerializeField] private GameObject progress, teabankLevel;
    [SerializeField] private bool hasProgressBar;

    public int reward;
    [SerializeField] private UIParticle resultEffect;
}
