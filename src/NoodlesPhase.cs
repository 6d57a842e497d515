/*
 * Hosts the noodle phase. Launch instantiates a noodles machine under this object, hands it the
 * noodle data, textures and a progress bar, and launches it with OnComplete as its callback.
 * OnComplete returns the game to phase selection, hides the machine and raises the completion
 * events; the next Update then points the level's freezing box at this stove once and disables
 * itself. The texture from the noodle data is kept only when the cached upgradeable machine is the
 * noodles type and the player's smiles reach its current level's threshold; otherwise the default
 * texture replaces it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class NoodlesPhase : MonoBehaviour, IOrder
{
    [SerializeField]
    private Present mechanicPresent;

    [SerializeField]
    private GameObject defaultNoodlesMachinePrefab;

    [SerializeField]
    private NoodleData noodleData;

    [SerializeField]
    private Texture2D defaultNoodlesTexture;

    [SerializeField]
    private Mover mover;

    [SerializeField]
    private float boundingSphereRadiusWok;

    [SerializeField]
    private float boundingSphereRadiusPlate;

    [SerializeField]
    private PhaseProgressBar _phaseProgressBarPrefab;

    private PhaseProgressBar _phaseProgressBar;

    private NoodlesMachine noodlesMachine;

    private bool isCompleted;

    private int smilesCount;

    public bool IsAccount => true;

    public Present MechanicPresent => mechanicPresent;

    public OrderPhaseType PhaseType => OrderPhaseType.Ingredient;

    public int GetResult()
    {
        return 20;
    }

    /// <summary>
    /// Writes the texture into the _BaseMap property of the first and third material instances on
    /// the first MeshRenderer found among the children, so that renderer needs at least three
    /// materials.
    /// </summary>
    public void SetNoodlesTexture(Texture2D texture)
    {
        var materials = GetComponentInChildren<MeshRenderer>()
            .materials;

        materials[0].SetTexture("_BaseMap", texture);

        materials[2].SetTexture("_BaseMap", texture);
    }

    public void SetNoodleForm(NoodleData noodleData)
    {
        this.noodleData = noodleData;
    }

    private void InstantiateBox(GameObject noodlesMachinePrefab)
    {
        gameObject.SetActive(true);

        noodlesMachine = Instantiate(noodlesMachinePrefab, transform)
            .GetComponent<NoodlesMachine>();

        // The machine is placed at this object's origin, turned 180 degrees about Z.
        noodlesMachine.transform.localEulerAngles = new Vector3(0, 0, 180);

        noodlesMachine.transform.localPosition = Vector3.zero;

        noodlesMachine.SetNoodleData(noodleData);

        SetNoodlesTexture(noodleData.texture);

        noodlesMachine.Filler.fillingTexture = noodleData.fillingTexture;

        mover.enabled = true;
    }

    private void ActivateMover()
    {
        LaunchTutorial();

        if (mover != null)
            mover.enabled = true;
    }

    public void Launch(GameObject noodlesMachinePrefab)
    {
        GameObject freezingBoxObject = LevelController.Instance.LevelPrefab.freezingBox;

        var freezingBox =
            freezingBoxObject.GetComponent<FreezingBox>();

        if (noodlesMachinePrefab == null)
            InstantiateBox(defaultNoodlesMachinePrefab);
        else
            InstantiateBox(noodlesMachinePrefab);

        // The coroutine instantiates the bar before its first yield, so _phaseProgressBar is
        // already set when SetupProgressBar reads it on the next line.
        StartCoroutine(ActivateProgressBar());

        noodlesMachine.SetupProgressBar(_phaseProgressBar);

        noodlesMachine.Launch(OnComplete);

        freezingBox.noodlesPhase = gameObject;

        smilesCount = LevelController.Instance.LevelData.globalData.smilesCount;

        if (MachineMap.instance.CachUpgradeableMachine.machineData.machineType ==
            (int)MechanicType.Noodles)
        {
            var machineData = (NoodlesMachineData)MachineMap.instance.CachUpgradeableMachine.machineData;

            // Reaching the threshold returns early and keeps the texture from noodleData that
            // InstantiateBox set. The freezing box link and the smiles count are already stored
            // above.
            if (smilesCount >= machineData.levelSmilesCount[MachineMap.instance.CachUpgradeableMachine.CurrentLevel])
            {
                return;
            }
            else
            {
                SetNoodlesTexture(defaultNoodlesTexture);
            }
        }
        else
        {
            SetNoodlesTexture(defaultNoodlesTexture);
        }
    }

    private void Update()
    {
        // The body runs once, on the first frame after OnComplete.
        if (!isCompleted)
            return;
        var freezingBoxObject = LevelController.Instance.LevelPrefab.freezingBox;

        var freezingBox =
            freezingBoxObject.GetComponentInChildren<FreezingBoxController>();

        freezingBox.sphereCenter = transform.GetChild(0).position;
        // Unity's object test is false for a null or destroyed machine, and that case selects the
        // plate radius instead of the wok radius.
        freezingBox.boundingSphereRadius =
            noodlesMachine ? boundingSphereRadiusWok : boundingSphereRadiusPlate;

        enabled = false;
    }

    public void OnComplete()
    {
        var cachUpgradeableMachine = MachineMap.instance.CachUpgradeableMachine;

        // The cached machine is hidden only when it is not the level prefab recorded for its
        // current level.
        if (cachUpgradeableMachine.machineData.levelPrefabs[cachUpgradeableMachine.CurrentLevel] !=
            cachUpgradeableMachine.gameObject)
        {
            cachUpgradeableMachine.gameObject.SetActive(false);
        }

        MachineMap.instance.CachUpgradeableMachine = null;

        GameStateManager.State = GameState.SelectNewPhase;
        EventManager.TriggerEvent((int)TriggerAttributes.GameStateChanged);

        noodlesMachine.gameObject.SetActive(false);

        // Lets Update configure the freezing box on its next run.
        isCompleted = true;

        // NoodlesPhaseData listens for this event; its Execute registers the listener before
        // calling Launch.
        EventManager.TriggerEvent((int)TriggerAttributes.PhaseCompleted);
    }

    private IEnumerator ActivateProgressBar()
    {
        _phaseProgressBar = Instantiate(_phaseProgressBarPrefab,
                LevelController.Instance.LevelPrefab.progtressBarSlot.transform)
            .GetComponent<PhaseProgressBar>();

        // The bar is shrunk to zero only after one frame and then shown; the pop-in starts at the
        // end of the following frame.
        yield return null;

        _phaseProgressBar.fillAmountText.transform.localScale = Vector3.zero;
        _phaseProgressBar.transform.localScale = Vector3.zero;
        _phaseProgressBar.gameObject.SetActive(true);

        yield return new WaitForEndOfFrame();

        Sequence sequence = DOTween.Sequence();

        sequence.Join(_phaseProgressBar.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack));
        // The text scales in after a 0.3 second delay, so it finishes 0.6 seconds after the bar
        // starts.
        sequence.Join(_phaseProgressBar.fillAmountText.transform.DOScale(Vector3.one, 0.3f)
            .SetDelay(0.3f).SetEase(Ease.OutBack));
    }

    private void LaunchTutorial()
    {
        var _platesText = SpriteSlots.instance.platesTutorial.GetComponentInChildren<TextInSprite>();
        _platesText._text = "Нажми\nи держи";

        StartCoroutine(SpriteSlotsUIMachine.instance.DoAction(SpriteSlotsUIMachine.instance.platesTutorial,
            SpriteSlotsUIMachine.instance.platesTutorial, SpriteSlotsUIMachine.instance.lockButton,
            _phaseProgressBar.progressPhaseDescTxt,
            count: 1,
            OnCompleteDelayedCall: delegate
            {
                MainThreadDispatcher.instance.RunCoroutine(SpriteSlots.instance.ActivatePreDescrFinish());
            }));
    }
}
