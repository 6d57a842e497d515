/*
 * Shows a tea bank whose fill is drawn by enabling groups of objects per threshold level, and pays
 * its contents into the player's money when cleared. AddMoney updates the stored amount and
 * SetFillLevel picks the visible level. Reaching the last level starts a looping pulse and reward
 * effect, and any lower level stops it. ClearBank zeroes the bank, pays the multiplied amount one
 * frame later and hides every group.
 */
using DG.Tweening;
using MoreMountains.NiceVibrations;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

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
    private int fillLevel;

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
        // Needs a CanvasGroup on this object. Turning off interaction and raycasts keeps the bank
        // from being pressed again while the offer runs, and Boosted stays set until a Runtime
        // reward-video handler clears it.
        gameObject.GetComponent<CanvasGroup>().interactable = false;
        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
        Runtime.Instance.Boosted = true;
        UIScreens.Instance.GoToScreen(TypeScreen.FAIL_GAME);
        LifeCycle.OnLayoutHidden?.Invoke();
    }
    public void AddMoney(int money)
    {
        PlayerData.Instance.teaBankMoney.Value += money;
        SetFillLevel();
    }
    
    private void SetFillLevel()
    {
        // The stored amount is replaced by GameManager's CurrentBankSize before the thresholds are
        // checked, so the levels follow CurrentBankSize rather than the sum AddMoney wrote.
        PlayerData.Instance.teaBankMoney.Value = GameManager.Instance.CurrentBankSize;
        int maxCount = 0;
        for(int i=0; i<fillLevels.Count;i++)
        {
            // The first level whose threshold exceeds the bank amount becomes the fill level and
            // shows its objects, or the last level when the bank meets every threshold. Levels
            // below it are hidden. Levels above it are left as they were.
            if (fillLevels[i].moneyCount > PlayerData.Instance.teaBankMoney || i == fillLevels.Count - 1)
            {
                // With thresholds 10, 50, 100 and 30 in the bank, level 0 is hidden and level 1
                // becomes the fill level.
                fillLevel = i;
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
        
        if (fillLevel == fillLevels.Count - 1)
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
        // The amount is read before zeroing. With 40 stored and moneyBoost 2, 80 is paid.
        var moneyCount = PlayerData.Instance.teaBankMoney.Value;
        PlayerData.Instance.teaBankMoney.Value = 0;
        fillLevel = 0;
        StartCoroutine(SetMoneyToPlayerData(moneyCount * moneyBoost));
        isBankNeeded = false;


        PlayerData.Instance.canCollectTeabank.Value = TeaBank.isBankNeeded;
    }
    IEnumerator SetMoneyToPlayerData(int count)
    {
        // Waits one frame before paying and hiding all groups.
        yield return null;
        
        PlayerData.Instance.money.Value += count;
        for(int i=0;i<fillLevels.Count;i++)
        {
            for (int j = 0; j < fillLevels[i].moneyGameObjects.Count; j++)
            {
                fillLevels[i].moneyGameObjects[j].SetActive(false);
            }
        }
    }
    public bool IsFull()
    {
        return fillLevel == fillLevels.Count - 1;
    }
    private void StartFullBankAnimation()
    {
        // The null check keeps repeated SetFillLevel calls from stacking loop tweens. The yoyo
        // runs until StopFullBankAnimation kills it.
        if (bankTweener == null)
        {
            bankTweener = transform.DOScale(1.1f, 0.5f).SetLoops(-1, LoopType.Yoyo);
            rewardFX.SetActive(true);
        }
    }

    private void StopFullBankAnimation(bool immediately=false)
    {
        bankTweener?.Kill();
        bankTweener = null;
        rewardFX.SetActive(false);
        transform.DOScale(1f, immediately ? 0f : 0.2f);
    }
    public void AnimateBankAppear()
    {
         
    }

    public void OnClick(PointerEventData pointerEventData)
    {

    }
}
