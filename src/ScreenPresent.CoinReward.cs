/*
 * Plays a coin-reward sequence when the screen is prepared. After a delay the fly coins are shown
 * and a particle burst plays. A tween then moves the reward labels, which count the balance up by
 * 2000 while GameController is credited, and coins are launched upward one by one. Coroutines and
 * DOTween completion callbacks chain these steps, so the waits below set the whole order.
 */
using System.Collections;
using System.Collections.Generic;
using Coffee.UIExtensions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using PvZ.Utils;
using VelneRen;

public partial class ScreenPresent : MonoBehaviour, IScreenElement
{
    public void CloseScreen()
    {
        UIScreens.Instance.HideCurrentScreen();
    }

    void IScreenElement.Prepare()
    {
        StartCoroutine(ShowCoinLoading());
    }

    /// <summary>
    /// Runs alongside EffectCoin: a 2.75 s wait, then all fly coins are shown, then 2 s later
    /// indices 2 through 14 (13 launches) fire 0.15 s apart, the last starting about 6.55 s after
    /// Prepare.
    /// </summary>
    public IEnumerator ShowCoinLoading()
    {
        yield return new WaitForSeconds(2.75f);

        foreach (var coin in _coinFlyList)
        {
            coin.gameObject.SetActive(true);
        }

        StartCoroutine(EffectCoin());
        yield return new WaitForSeconds(2f);
        for (int i = 2; i < 15; i++)
        {
            FlyCoin(i);
            yield return Yielders.Get(.15F);
            
        }
    }

    /// <summary>
    /// The labels shrink to zero before their parent slides to local (0, -1182). MoneyEffect starts
    /// only from that move's completion callback, alongside the 1.5x pulse, and scales the labels
    /// back to full size.
    /// </summary>
    IEnumerator EffectCoin()
    {
        yield return new WaitForSeconds(0.15f);
        coinEffect.gameObject.SetActive(true);
        coinEffect.Play();
        yield return new WaitForSeconds(0.5f);
        _rewardText.transform.DOScale(Vector3.zero, 0.25f);
        _rewardText1.transform.DOScale(Vector3.zero, 0.25f);

        _rewardText.transform.parent.DOLocalMove(new Vector3(0, -1182, 0), 1f).OnComplete(() =>
        {
            coinEffect.gameObject.SetActive(false);


            _rewardText.transform.parent.DOScale(new Vector3(1.5f,1.5f,1), 0.45f).OnComplete(
                () => _rewardText.transform.parent.DOScale(Vector3.one, 0.25f));
            StartCoroutine(MoneyEffect());
        });
    }

    IEnumerator MoneyEffect()
    {
        _rewardText.transform.DOScale(Vector3.one, 0.25f);
        _rewardText1.transform.DOScale(Vector3.one, 0.25f);
        // Counts up from the current balance by the 2000 granted, in steps of 100, one step per
        // 0.025 s.
        int currentMoney = GameController.GetMoney();
        int total = currentMoney + 2000;
        // The start value is read before PlayMoney(2000) is called, so 2000 in steps of 100 gives
        // 20 label updates, the last showing exactly start + 2000.
        GameController.PlayMoney(2000);

        while (currentMoney < total)
        {
            currentMoney += 100;
            _rewardText.text = "°" + currentMoney.ToString("N0");
            _rewardText1.text = "°" + currentMoney.ToString("N0");
            yield return Yielders.Get(0.025f);
        }
    }

    private void FlyCoin(int i)
    {
        // The index wraps over the list, so with 5 coins the launches 2..14 use indices 2, 3, 4,
        // 0, 1 and so on.
        Image coin = _coinFlyList[i % _coinFlyList.Count];

        if (coin.gameObject.activeSelf == false)
            coin.gameObject.SetActive(true);

        coin.rectTransform.localScale = Vector3.one * 2;

        // Each launch drifts to local y 380 with a random x offset between -2 and 2 over 10 s,
        // waits 0.25 s, then hides the coin.
        _sequencePool.Spawn().Append(coin.rectTransform.DOLocalMove(new Vector3(Random.Range(-2f, 2f), 380, 0), 10f))
            .AppendInterval(0.25f)
            .AppendCallback(() =>
            {
                coin.gameObject.SetActive(false);

            });
    }
    

    [SerializeField] private List<Image> points;
    [SerializeField] private List<Transform> coinPoints;
    [SerializeField] private List<Transform> starPoints;
    [SerializeField] private List<Transform> starPoints1;

    public Vector3 modeMechanicPos;

    [SerializeField] private Image _modeMechanicImg;
    [SerializeField] private Image coinFly;
    /// <summary>
    /// Coins indexed modulo their count by FlyCoin; all of them are activated together before the
    /// launches begin.
    /// </summary>
    [SerializeField] private List<Image> _coinFlyList;

    [SerializeField] private bool _coinRandom;
    [SerializeField] private UIParticle coinEffect;

    [SerializeField] private TMPro.TextMeshProUGUI _rewardText, _rewardText1;

    private readonly SequencePool _sequencePool = new SequencePool();
}
