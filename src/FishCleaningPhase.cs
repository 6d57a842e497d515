/*
 * Runs the fish-cleaning step of an order. Launch swaps in the default fish and knife models and
 * starts a coroutine that hides the fish until the cleaner's Moved completes. That coroutine then
 * shows the fish at the knife with a cut or finish animation. Launch also creates the progress bar
 * at the end of the frame and sets the tutorial glow. OnComplete reports the phase to
 * OrderManager, hides the bar, puts the default fish back after a cut and enables the order's take
 * button. It runs at once when the cut is skipped and is otherwise added to the cleaner's Moved.
 */
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class FishCleaningPhase : MonoBehaviour, IOrder
{
    [SerializeField]
    private Inventory.Item mechanicItem;

    [SerializeField] private Camera camera;

    [SerializeField] private FishCleaning.Cleaner _cleaner;
    [SerializeField] private Sprite tutorialSprite;
    
    [Header("Default items")] 
    [SerializeField]
    private GameObject defaultFishPrefab;
    [SerializeField]
    private GameObject defaultKnifePrefab;
    [SerializeField]
    private Inventory.Item _defaultItem;
    
    [SerializeField]
    private PhaseProgressBar _phaseProgressBarPrefab;
    
    private PhaseProgressBar _phaseProgressBar;
    
    private bool _skipCut;
    
    public bool IsAccount => true;
    public Inventory.Item MechanicItem => mechanicItem;
    public OrderPhaseType PhaseType => OrderPhaseType.FishCleaning;
    public int GetResult() => 0;


    /// <summary>
    /// Replaces the fish model with a new instance under the same parent and refreshes the cached
    /// Animator; SetKnife does the same for the knife.
    /// </summary>
    public void SetFish(GameObject fishPrefab)
    {
        var parent = _cleaner.Fish.transform.parent;
        Destroy(_cleaner.Fish);
        _cleaner.Fish = Instantiate(fishPrefab, parent);
        _cleaner.FishAnimator = _cleaner.Fish.GetComponent<Animator>();
    }

    public void SetKnife(GameObject knifePrefab)
    {
        var parent = _cleaner.Kitchenknife.transform.parent;
        Destroy(_cleaner.Kitchenknife);
        _cleaner.Kitchenknife = Instantiate(knifePrefab, parent);
        _cleaner.KitchenknifeAnimator = _cleaner.Kitchenknife.GetComponent<Animator>();
    }

    public void Launch(bool skipCut)
    {
        // Assigned defaults replace any fish or knife set before Launch.
        if (defaultFishPrefab)
        {
            SetFish(defaultFishPrefab);
        }

        if (defaultKnifePrefab)
        {
            SetKnife(defaultKnifePrefab);
        }
        
        // DoComplete runs up to its wait before _skipCut is assigned below, and it reads the flag
        // only after resuming, so it sees this call's value.
        StartCoroutine(DoComplete());
        StartCoroutine(ActivateProgressBar());
        
        _skipCut = skipCut;
        RegisterOrder();
        
        var target = TutorialManager.Instance.IsTutorial ? TutorialManager.Instance.GlowTarget : gameObject;
        var sprite = TutorialManager.Instance.IsTutorial ? tutorialSprite : _defaultItem.sprite;
        
        TutorialManager.Instance.SetPlayableGlow(transform.parent, target, transform.parent.localScale, false, sprite);
    }
    
    public void RegisterOrder()
    {
        // Both callbacks are handed to TutorialManager; the cleaner's scale, parent and emotion
        // are read when they run, not now.
        TutorialManager.OnTutorialEnded.Add(() => { TutorialManager.Instance.SetGlowData(_cleaner.transform.localScale, _cleaner.transform.parent); }, true);
        
        TutorialManager.PersonEmoticon.Add(() =>
        {
            TutorialManager.Instance.SetEmoticon(transform.parent, _cleaner.emotion); }, true);
          
        if(_skipCut)
            OnComplete();
        else
            _cleaner.Moved.AddEvent(OnComplete);
    }

    private void OnComplete()
    {
        OrderManager.Instance.LastComplited = this;
        OrderManager.Instance.CompliteGamePhase();
        _phaseProgressBar.gameObject.SetActive(false);

        if (!_skipCut && defaultFishPrefab)
        {
            SetFish(defaultFishPrefab);

            _cleaner.FishAnimator = _cleaner.Fish.GetComponent<Animator>();
        }

        transform.parent.GetComponent<Order>().EnableTakeButton();
    }
    
    private IEnumerator ActivateProgressBar()
    {
        // Waits to the end of the frame before looking up the OrderCanvas under the cleaner's
        // parent.
        yield return new WaitForEndOfFrame();
        
        _phaseProgressBar =  _cleaner.transform.parent.GetComponentInChildren<OrderCanvas>().InitPhaseProgressBar(_cleaner.transform);
    }

    private IEnumerator DoComplete()
    {
        _cleaner.Fish.SetActive(false);

        yield return new WaitUntil(() => _cleaner.Moved.IsCompleted);
        
        // The fish is reparented to the knife and placed 0.25 along its local z before it is
        // shown.
        _cleaner.Fish.transform.SetParent(_cleaner.knifeParent);
        _cleaner.Fish.transform.localPosition = new Vector3(0, 0, .25f);
        _cleaner.Fish.SetActive(true);

        if (_skipCut)
            _cleaner.FishAnimator.SetTrigger("doComplete");
        else
            _cleaner.FishAnimator.SetTrigger("cut");
    }
}
