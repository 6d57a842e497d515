/*
 * Runs the present-reveal screen. The animated Show brings in the title and the take button.
 * Opening the present, directly or after a rewarded ad, plays a coroutine that steps through the
 * game manager's received bundle rewards. For each reward it picks a label, icon sprite and
 * description, replaces the icon under the name text, plays particles and open animations, and may
 * open a mechanic or knife popup. When the rewards are done, or when the player declines,
 * SkipPresent hides the screen and routes by game state to the fail screen or the progress screen.
 */
using System;
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class ScreenPresent : MonoBehaviour, IScreenElement
{
    [SerializeField] private TextMeshProUGUI topText;
    [SerializeField] private CustomButton rewardOpenPresentButton;
    [SerializeField] private CustomButton openPresentButton;
    [SerializeField] private CustomButton takePresentButton;
    [SerializeField] private CustomButton noThxButton;
    [SerializeField] private Image lightImage;
    [SerializeField] private Image background;
    [SerializeField] private RawImage rawImage;
    [SerializeField] private AnimationCurve _animationSpeedCurve;
    [SerializeField] private TextMeshProUGUI _presentName;
    [SerializeField] private TextMeshProUGUI _presentTypeTitle;

    private bool isRewardAvailable;
    private LevelData currentLevelData;

    public GameObject presentObj;
    void Start()
    {
        // The buttons are wired once in Start; GetPresent is reached both from the open button
        // and, through the rewarded-ad callback, from the reward button.
        openPresentButton.Click(GetPresent);
        rewardOpenPresentButton.Click(GetPresentByReward);
        takePresentButton.Click(TakePresent);
        noThxButton.Click(SkipPresent);
    }

    public void Show(bool immediately)
    {
        StopAllCoroutines();
        // The immediate path only hides the buttons and the type title, then returns without
        // activating the GameObject or running the show animation.
        if (immediately)
        {
            rewardOpenPresentButton.gameObject.SetActive(false);
            openPresentButton.gameObject.SetActive(false);
            takePresentButton.gameObject.SetActive(false);
            noThxButton.gameObject.SetActive(false);
            _presentTypeTitle.gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        StartCoroutine(ShowCoroutine());
    }

    public void Hide(bool immediately)
    {
        StopAllCoroutines();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The present opens once the rewarded ad has been watched.
    /// </summary>
    private void GetPresentByReward()
    {
        // The callback argument is the ad result; false leaves the screen unchanged.
        AdsController.Instance.ShowRewardVideo("present_open", "", rewarded =>
        {
            if (rewarded)
                GetPresent();
        });
    }

    private void TakePresent()
    {

        // Plays confetti at the title's position and hides the take button.
        GameManager.Instance.Particle("ConfettiPresent", false, topText.transform.position);
        takePresentButton.gameObject.SetActive(false);
    }

    private void GetPresent()
    {
     
        // The open button's hide animation runs at 1.5x speed while the reveal coroutine starts.
        openPresentButton.GetComponent<Animator>().Play("ButtonHide");
        openPresentButton.GetComponent<Animator>().speed = 1.5f;
        StartCoroutine(GetPresentCoroutine());
    }

    private void SkipPresent()
    {
        
        this.Hide(false);
        // Both the decline button and the end of the reveal coroutine land here, and the popups
        // receive it as their callback. Hide stops this object's coroutines, so a call made while
        // the reveal coroutine runs ends that coroutine.
        if (GameStateManager.State == GameState.Lose)
        {
            UIScreens.Instance.GoToScreen(TypeScreen.FAIL_GAME, true);
        }
        else
        {
            UIScreens.Instance.GoToScreen(TypeScreen.GAME_PROGRESS);
        }
    }


    private IEnumerator ShowCoroutine()
    {
 
        topText.text = "YOU FOUND A PRESENT!";
        topText.transform.localScale = Vector3.zero;
        takePresentButton.gameObject.SetActive(true);
        takePresentButton.transform.localScale = Vector3.zero;
        takePresentButton.GetComponent<CanvasGroup>().alpha = 0;
        // Counts Present rewards whose ContentId is Mechanic, and with two or more the no-thanks
        // button plays its Show animation. For example, two Mechanic presents give 2 and show the
        // button, while a single one leaves it hidden.
        var countPresent = 0;
        foreach (var item in GameManager.Instance.ReceivedBundleRewards)
        {
            if (item.Type == models.RewardBundleItemType.Present)
            {
                switch (item.ContentId)
                {
                    case "Mechanic":
                        countPresent++;
                        break;
                }
            }
        }
        if (countPresent>=2)
        {
            noThxButton.GetComponent<Animator>().Play("Show");
        }
        // Staggers the entrance: the title scales up over 0.3 s starting 0.2 s in, and the take
        // button scales and fades in over 0.2 s starting 0.25 s after that.
        yield return new WaitForSeconds(0.2f);
        DOTween.Sequence().Append(topText.transform.DOScale(1, 0.3f)).AppendInterval(0.2f);
        yield return new WaitForSeconds(0.25f);
        DOTween.Sequence().Append(takePresentButton.transform.DOScale(1, 0.2f));
        DOTween.Sequence().Append(takePresentButton.GetComponent<CanvasGroup>().DOFade(1f, 0.2f));
       
    }
    private void MechanicPresent()
    {
        // The popup is given SkipPresent as its callback, the same exit as declining.
        var mechanicPopup = PopUpMaster.Mechanic.Instantiate() as PopupMechanic;
        mechanicPopup.Initialize(SkipPresent);
    }
    private void KnifePresent()
    {
        var knifePopup = PopUpMaster.Knife.Instantiate() as PopupKnife;
        knifePopup.Initialize(SkipPresent);


    }
    private IEnumerator GetPresentCoroutine()
    {
      
        // The waits before the buttons are hidden add up to 1.2 s (0.25 + 0.2 + 0.05 + 0.3 + 0.3 +
        // 0.1), and two 0.2 s waits follow.
        noThxButton.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.25f);
        yield return new WaitForSeconds(0.2f);

        yield return new WaitForSeconds(0.05f);
        
      
        yield return new WaitForSeconds(0.3f);
        
        yield return new WaitForSeconds(0.3f);


        yield return new WaitForSeconds(0.1f);
        
    
       
        takePresentButton.gameObject.SetActive(false);
        openPresentButton.gameObject.SetActive(false);
        _presentTypeTitle.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        
        yield return new WaitForSeconds(0.2f);

        // Within one item, later type and ContentId checks overwrite earlier ones. For example, a
        // Currency reward with ContentId 50 gets the description "Get 50 coins".
        var name = "";
        var imgname = "";
        var desc = "";
        foreach (var item in GameManager.Instance.ReceivedBundleRewards)
        {
           

            if (item.Type == models.RewardBundleItemType.Currency)
            {
                name = "Coins";
                imgname = "Coins";
                desc = "Get " + item.ContentId + " coins";
            }
            if (item.Type == models.RewardBundleItemType.Item)
            {
                name = "Mechanic";
                imgname = "Mechanic";
                desc = "Mechanic";
            }
            if (item.Type == models.RewardBundleItemType.Present)
            {
                name = "";
                if (item.ContentId == "Mechanic")
                {
                    name = "Mechanic";
                    imgname = "ScratchedMechanicIcon";
                    desc = "Mechanic";
                }
                if (item.ContentId == "Draw")
                {
                    name = "DrawCard";
                    imgname = "DrawCardIcon";
                    desc = "Draw";
                }
                if (item.ContentId == "Blink")
                {
                    name = "BlinkCard";
                    imgname = "BlinkCardIcon";
                    desc = "Blink";
                }
                if (item.ContentId == "Troke")
                {
                    name = "TrokeCard_Txt";
                    imgname = "TrokeCardIcon";
                    desc = "Troke";
                }
                if (item.ContentId == "Knife")
                {
                    name = "Knife";
                    imgname = "ScratchedKnifeIcon";
                    desc = "Knife";
                }
                // Only Present rewards join the inventory: the chest's present item.
                Chest.Instance.Present.Buyed = true;
            }
            _presentName.text = name;
            // Old icons are destroyed, inactive ones included, so each reward shows only its own
            // icon; Destroy takes effect at the end of the frame, and the nested Canvas is added
            // once and then reused.
            foreach (var img in _presentName.gameObject.GetComponentsInChildren<Image>(true))
            {
                Destroy(img.gameObject);
            }
            var canvas = _presentName.gameObject.GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = _presentName.gameObject.AddComponent<Canvas>();
            }

            var iconSprite = AtlasMaster.SpriteForName(imgname);
            if (iconSprite != null)
            {
                var icon = new GameObject("Icon");
                var image = icon.AddComponent<Image>();
                image.sprite = iconSprite;
                image.SetNativeSize();
                image.transform.SetParent(_presentName.transform, false);
                // overrideSorting with order 11 makes the name and its icon sort by their own
                // order instead of the parent canvas's; this is set only when a sprite was found
                // for imgname.
                canvas.overrideSorting = true;
                canvas.sortingOrder = 11;
            }



            // The particle effect is looked up by the reward type's enum name, such as Currency or
            // Present.
            GameManager.Instance.Particle(item.Type.ToString(), false, lightImage.transform.position);
            _presentTypeTitle.gameObject.SetActive(true);
            _presentTypeTitle.text = desc;

            // Each reward is paced by a 0.05 s wait, the open animation, a 0.6 s wait and a final
            // 0.35 s wait; Mechanic and Knife presents add 0.7 s around their popup. A coin reward
            // therefore takes 1.0 s and a knife present 1.7 s.
            yield return new WaitForSeconds(0.05f);
            presentObj.GetComponent<Animator>().speed = 1;
            topText.GetComponent<Animator>().Play("Hide",0, 0);
            topText.GetComponent<Animator>().speed = 1;
            presentObj.GetComponent<Animator>().Play("Open");
            yield return new WaitForSeconds(.6f);
            lightImage.GetComponent<RectTransform>().localScale = Vector3.one;
            lightImage.GetComponent<RectTransform>().localScale = Vector3.one * 1.42f;
            _presentName.GetComponent<Animator>().Play("Show", 0, 0f);
            _presentName.GetComponent<Animator>().speed = 1;

            if (item.Type == models.RewardBundleItemType.Present)
            {
                if (item.ContentId == "Mechanic")
                {
                    yield return new WaitForSeconds(.2f);
                    MechanicPresent();
                    yield return new WaitForSeconds(.5f);
                }
                if (item.ContentId == "Knife")
                {
                    yield return new WaitForSeconds(.2f);
                    KnifePresent();
                    yield return new WaitForSeconds(.5f);
                }
            }

            yield return new WaitForSeconds(0.35f);

        }
    

        // After the last reward comes a 0.3 s pause and then the SkipPresent exit; with no rewards
        // the loop is skipped and this runs right after the buttons are hidden.
        yield return new WaitForSeconds(.3f);
        SkipPresent();

    }
    private void UpdateSpeed(Animation anim,
       float targetSpeedScale,
       float durationUpdate,
       float delay = 0,
       Action onComplete = null)
    {
        // Scrubs a legacy Animation by hand. v is tweened from 0 to targetSpeedScale over
        // durationUpdate, and each update briefly enables the clip state, sets its normalized time
        // to v and samples the pose, so the clip follows the tween instead of playing. With a
        // target of 1 and a duration of 0.5, the whole clip is swept in 0.5 s; onComplete runs
        // when the tween ends.
        float v = 0f;
        var tween = DOTween.
            To(() => v,
            c => v = c,
            targetSpeedScale,
            durationUpdate);
        tween.OnUpdate(delegate
        {
            anim[anim.clip.name].
                enabled = true;
            anim[anim.clip.name].
                normalizedTime = v;
            anim[anim.clip.name].
                enabled = false;
            anim.Sample();
        });

        tween.OnComplete(delegate
        {
            onComplete?.Invoke();
        });

    }
}
