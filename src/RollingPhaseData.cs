using PathCreation;
using Phases.Rolling;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// Settings and runtime state for one rolling phase, including the level it spawns and the order it
/// checks.
/// </summary>
[System.Serializable]
public class RollingPhaseData : GamePhase
{
    /// <summary>
    /// Level prefab
    /// </summary>
    [Required]
    [SerializeField]
    private GameObject _levelPrefab;

    /// <summary>
    /// Roll skin
    /// </summary>
    [Required]
    [SerializeField]
    private GameObject _rollSkinPrefab;

    /// <summary>
    /// Is bonus rolling phase
    /// </summary>
    [Space]
    [SerializeField]
    private bool _isBonus;

    /// <summary>
    /// Is have order for this rolling
    /// </summary>
    [Space]
    [ShowIf(nameof(_isBonus), false)]
    [SerializeField]
    private bool _haveOrder;

    /// <summary>
    /// Order ingredients balls that standing for action
    /// </summary>
    [Header("_Order Settings_")]
    [ShowIf(nameof(_haveOrder), true)]
    [SerializeField]
    private List<GoodIngredient> _goodIngredients;

    /// <summary>
    /// List ingredient types that is bad for this order cooking
    /// </summary>
    [ShowIf(nameof(_haveOrder), true)]
    [SerializeField]
    private List<ComplexSurface.IngredientTypes> _badIngredients;

    /// <summary>
    /// Where the knife cuts the rolled roll
    /// </summary>
    [SerializeField]
    private KnifeCutPath _knifeCutPath;

    /// <summary>
    /// Rolling phase in LevelObject
    /// </summary>
    private RollingPhase _rollingPhase;

    /// <summary>
    /// LevelObject
    /// </summary>
    private LevelObject _levelObject;
    /// <summary>
    /// Reset only by Clear.
    /// </summary>
    private int cutCount = 0;

    public GameObject RollSkin => _rollSkinPrefab;
    public LevelObject LevelObject => _levelObject;
    public RollingPhase RollingPhase => _rollingPhase;
    /// <summary>
    /// Needs the level object to be a RollingLevelObject; otherwise the cast gives null and this
    /// access throws.
    /// </summary>
    public PlayerRoll PlayerRoll => (_levelObject as RollingLevelObject)._playerRoll;
    public XSystem XSystem => (_levelObject as RollingLevelObject).XSystem;
    public bool HaveOrder => _haveOrder;
    public List<GoodIngredient> GoodIngredients => _goodIngredients;
    public List<ComplexSurface.IngredientTypes> BadIngredients => _badIngredients;
    public RollOrder RollOrder => _levelObject.RollOrder;
    private RollingLevelObject RollingLevelObject => _levelObject as RollingLevelObject;
    private RollStorage _startRollingStorage => RollingLevelObject.StartRollingStorage;
    public Transform RollStart => RollingLevelObject.RollStart;
    public Quaternion InitialRotation => RollingLevelObject.InitialRotation;
    public RollGateChanger RightRollGate => RollingLevelObject.RightRollGate;
    public RollGateChanger LeftRollGate => RollingLevelObject.LeftRollGate;
    public bool IsBonus => _isBonus;
    /// <summary>
    /// The order field shows only for a non-bonus phase that has an order.
    /// </summary>
    public bool IsShowOrderField => _haveOrder && !_isBonus;
    public KnifeCutPath KnifeCutPath => _knifeCutPath;
    /// <summary>
    /// The roll being cut is the first, or the last, of this phase's rolls (the stashed ones, then
    /// the current one); cutCount counts the rolls cut.
    /// </summary>
    public bool IsFirstCut => cutCount == 0;
    public bool IsLastCut => cutCount == PlayerRoll.StashRolls.Count;
    /// <summary>
    /// The roll is as long as the level's layers are wide.
    /// </summary>
    public float RollLength => _levelObject.Surfaces.Max(x => x.ComplexCollider.bounds.size.x);
    private List<GameObject> Slices => _levelObject.GetComponentInChildren<SlicingSystem>().Container;

    /// <summary>
    /// A roll's cutting is done: the count moves on to the next roll, and the rolled dish goes on to
    /// the phases after the cutting. A skipped cutting hands the whole roll on as its one slice.
    /// </summary>
    public void GetDataForNextCuttingProcess(bool isSkip)
    {
        if (isSkip)
            Slices.Add(PlayerRoll.Roll.Root.gameObject);
        cutCount++;
        GameManager.Instance.LastRollingDish = RollingLevelObject;
    }

    /// <summary>
    /// Kills the spawned level object if there is one and resets the cut count, so the phase can be
    /// prepared again.
    /// </summary>
    public override void Clear()
    {
        if (_levelObject != null)
            _levelObject.Kill();
        cutCount = 0;
    }

    // завершение фазы
    public override void Execute() // называется при скатывании последней ингридиенты в бургер
    {
        // Balancing starts on the storage and the roll before the chain UI gets this level's
        // XSystem.
        _startRollingStorage.IsBalance = true;

        PlayerRoll.IsBalance = true;
        PlayerRoll.Mover.IsRollStoped = false;
        UIManager.Instance.Chain.SetXSystem(XSystem);

        // RollSkin returns the serialized prefab reference, so this activates that object itself.
        RollSkin.SetActive(true);
        // Hides the level object's first child, so the level object needs at least one child.
        _levelObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    public override void Prepare(LevelData levelData)
    {
        // Adds a LocalizationManager only when none exists anywhere, inactive objects included, so
        // there is never a second one.
        if (Resources.FindObjectsOfTypeAll<LocalizationManager>().Length == 0) GameManager.Instance.gameObject.AddComponent<LocalizationManager>();
        UIManager.Instance.Progress.Active = true;

        ReleaseHelper.SetActiveRoadHelper(false);


        AudioManager.Instance.StopSound(AudioData.BallDrop);

        AudioManager.Instance.StopSound(AudioData.Rotating);

        var buffStar = FindObjectOfType<BuffStar>();
        if (buffStar) buffStar.StopIdle();

        // Must come first, because LaunchPhase looks up the RollingPhase inside the level object
        // spawned here.
        LaunchLevelObject();
        LaunchPhase();
    }

    /// <summary>
    /// Launch level object for rolling phase
    /// </summary>
    private void LaunchLevelObject()
    {
        // Taken from the pool and placed at the player's current position, owned by the
        // GameManager object.
        _levelObject = GameManager.Instance.InstantiateNewByPool(_levelPrefab).GetComponent<LevelObject>();

        _levelObject.transform.position = PlayerManager.Instance.transform.position;
        _levelObject.Owner = GameManager.Instance.gameObject;
        _levelObject.LaunchByRollingPhaseData(this);
    }

    /// <summary>
    /// Launch this phase for length ticks in frame
    /// </summary>
    private void LaunchPhase()
    {
        _rollingPhase = _levelObject.GetComponentInChildren<Phases.Rolling.RollingPhase>();
        // The pool gives back the same level object when the level is played again.
        _rollingPhase.OnComplete -= CompletePhase;
        _rollingPhase.OnComplete += CompletePhase;
        _rollingPhase.Launch();
        _rollingPhase.LaunchOrder(this);
    }

    /// <summary>
    /// Container for ingredient that standing for surving
    /// </summary>
    [System.Serializable]
    public class GoodIngredient
    {
        /// <summary>
        /// Ingredient that standing to surving
        /// </summary>
        [SerializeField]
        private ComplexSurface.IngredientTypes _ingredientType;

        /// <summary>
        /// Length this ingredient that standing for order result
        /// </summary>
        [SerializeField]
        private float _length;

        /// <summary>
        /// Ingredient that standing to surving
        /// </summary>
        public ComplexSurface.IngredientTypes IngredientType => _ingredientType;

        /// <summary>
        /// Length this ingredient that standing for order result
        /// </summary>
        public float Length => _length;
    }
}
