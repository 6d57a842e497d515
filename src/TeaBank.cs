using DG.Tweening;
using MoreMountains.NiceVibrations;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Money jar: fill levels each list a money threshold and the money objects shown for it. Paying
/// out moves the jar contents into the player's total money.
/// </summary>
public class TeaBank : MonoBehaviour
{

    [System.Serializable]
    public class FillLevel
    {
        public int moneyCount;
        public List<GameObject> moneyGameObjects;
    }   
    [SerializeField]
    private List<FillLevel> fillLevels;
    [SerializeField]
    private GameObject rewardFX;
    [SerializeField]
    private MoneyParticlePart _moneyParticlesPrefab = null;
    public Transform moneyPosition;
    public Vector3 screenMoneyPos;

    public static bool isBankNeeded = false;
    private DG.Tweening.Tweener bankTweener=null;

    private void Awake()
    {
        
    }
    private void OnEnable()
    {
        
    }
    private void OnDisable()
    {
    }

    public void TrackRewardedOffer()
    {
        gameObject.GetComponent<CanvasGroup>().interactable = false;
        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
        Runtime.Instance.Boosted = true;
        UIManager.ShowFailScreen();
        LifeCycle.OnLayoutHidden?.Invoke();
    }
    public void AddMoney(int money)
    {
        Player.TotalMoney += money;
        XDSPrefs.SetInt(Statistics.TotalMoney, Player.TotalMoney);
        SetFillLevel();
    }
    
    private void SetFillLevel()
    {
        Player.MoneyInBank = GameManager.CurrentBankSize;
        int maxCount = 0;
        for(int i=0; i<fillLevels.Count;i++)
        {
            // The first level whose threshold exceeds the bank amount becomes the fill level and
            // shows its objects. Levels below it are hidden. Levels above it are left as they
            // were.
            if (fillLevels[i].moneyCount > Player.MoneyInBank)
            {
                // When the bank meets or exceeds every threshold, FillLevel is not updated and
                // keeps its previous value.
                Player.FillLevel = i;
                for (int j=0;j<fillLevels[i].moneyGameObjects.Count;j++)
                {
                    fillLevels[i].moneyGameObjects[j].SetActive(true);
                }
                break;
            }
            else
            {
                for (int j = 0; j < fillLevels[i].moneyGameObjects.Count; j++)
                {
                    fillLevels[i].moneyGameObjects[j].SetActive(false);
                }
            }
            maxCount += fillLevels[i].moneyGameObjects.Count;
        }
        
        // Only the last fill level counts as full.
        if (Player.FillLevel == fillLevels.Count - 1)
        {
            StartFullBankAnimation();
        }
        else
        {
            StopFullBankAnimation();
        }


    }
    public void ClearBank(int moneyBoost)
    {
        var moneyCount = Player.MoneyInBank;
        Player.MoneyInBank = 0;
        Player.FillLevel = 0;
        // The payout is the bank amount times moneyBoost. For example 40 × 3 adds 120 on the next
        // frame.
        StartCoroutine(SetMoneyToPlayerData(moneyCount * moneyBoost));
        isBankNeeded = false;


        // These saves run before the coroutine has added the payout, so the stored Money value
        // does not include it yet.
        XDSPrefs.SetInt(Name.Money, Player.TotalMoney);
        XDSPrefs.SetInt(Name.RocketMoney, Player.RocketMoney);
        // The key is the flag's text value, and the flag was just set to false, so the key is
        // always "False".
        XDSPrefs.SetInt(TeaBank.isBankNeeded.ToString(), TeaBank.isBankNeeded ? 1 : 0);
    }
    IEnumerator SetMoneyToPlayerData(int count)
    {
        yield return null;
        
        // The payout is added a frame later, then every money object on every level is hidden.
        Player.TotalMoney += count;
        for(int i=0;i<fillLevels.Count;i++)
        {
            for (int j = 0; j < fillLevels[i].moneyGameObjects.Count; j++)
            {
                fillLevels[i].moneyGameObjects[j].SetActive(false);
            }
        }
        XDSPrefs.SetInt(Statistics.TotalMoney, Player.TotalMoney);
    }
    public bool IsFull()
    {
        return Player.FillLevel == fillLevels.Count - 1;
    }
    private void StartFullBankAnimation()
    {

    }

    private void StopFullBankAnimation(bool immediatlely=false)
    {

    }
    public void AnimateBankAppear()
    {
         
    }

    public void OnClick(PointerEventData pointerEventData)
    {

    }
}
