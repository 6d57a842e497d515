/*
 * Owns the player's current Roll and takes it through a phase. Launch or Reset builds a roll from
 * the prefab at the phase's start point, scaled to 0.01 and stopped. DropRoll stashes the roll and
 * sends the mover and camera along the drop path, then opens the phase's gates and starts running.
 * PickupRoll follows the pickup path. While either sequence runs IsInPickUpProcess is true, which
 * the knife polls. Update hands steering to the RollMover whenever it is not stopped.
 */
using Assets.Scripts.Surfaces;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerRoll : MonoBehaviour
{
    [SerializeField] private GameObject rollPrefab;
    [SerializeField] private GameObject innerIngraident;

    [SerializeField] private BezierBase pathDrop;
    [SerializeField] private Sticks sticksDrop;

    [SerializeField] private BezierBase pathPickup;
    [SerializeField] private Sticks sticksPickup;

    [SerializeField] private float maxHeightPosition;

    [SerializeField] private float inDeckPosition;
    [SerializeField] private float pathToCenter = 8f;

    public Material materialIleri;
    public Material materialGeri;
    public Vector3 possition => transform.position;

    public bool InDeck { get; set; }
    public bool IsOnDeck => InDeck;
    /// <summary>
    /// Whether the roll may move on the deck; a bad ingredient stops it.
    /// </summary>
    public bool isMoveDeck = true;
    public bool IsBalance { get; set; }
    /// <summary>
    /// The roll sinks by this height while it is in the deck.
    /// </summary>
    public float InDeckPosition => InDeck ? inDeckPosition : 0f;
    public float RollScale => transform.localScale.y;
    public float PathToCenter => pathToCenter;
    /// <summary>
    /// Rig3D and Animation look up their component on every access. Mover and CameraFollower cache
    /// theirs on first use, and look again while the result is null.
    /// </summary>
    public Rigidbody Rig3D => GetComponent<Rigidbody>();
    public RollAnimation Animation => GetComponentInChildren<RollAnimation>(true);
    public MergedObjects MergedObjects { get; } = new MergedObjects();

    /// <summary>
    /// The ingredient the roll is rolling up now.
    /// </summary>
    public event System.Action<ComplexSurface.IngredientTypes> OnRollupChanging;

    public float MaxHeightPosition => maxHeightPosition;
    /// <summary>
    /// Lies 1.4 below the maximum: a maximum of 2 gives 0.6.
    /// </summary>
    public float MinHeightPosition => maxHeightPosition - 1.4f;

    public Roll Roll { get; private set; }

    private RollMover mover;
    public RollMover Mover
    {
        get
        {
            if (mover == null)
            {
                mover = GetComponent<RollMover>();
            }
            return mover;
        }
    }

    private CameraTarget cameraFollower;
    public CameraTarget CameraFollower
    {
        get
        {
            if (cameraFollower == null)
            {
                cameraFollower = GetComponent<CameraTarget>();
            }
            return cameraFollower;
        }
    }

    /// <summary>
    /// Filled by DoDropRoll. The knife's Wait checks its count before cutting.
    /// </summary>
    private List<Roll> stashRolls = new List<Roll>();
    public List<Roll> StashRolls => stashRolls;

    private bool _inPickUpProcess;
    public bool IsInPickUpProcess => _inPickUpProcess;
    public bool IsRuning { get; private set; }

    /// <summary>
    /// The good and bad lengths rolled up by the roll.
    /// </summary>
    public float TotalLenghtGoodSurfaces => Roll.TotalLenghtGoodSurfaces;
    public float TotalLenghtBadSurfaces => Roll.TotalLenghtBadSurfaces;

    private List<Roll> _hidedRolls = new List<Roll>();
    public LevelObject CurrentRollLevelObject => _rollingPhaseData.LevelObject;


    public RollingPhaseData RollingPhaseData => _rollingPhaseData;
    private RollingPhaseData _rollingPhaseData;

    /// <summary>
    /// Captured in Awake and restored by InitializeRollGates.
    /// </summary>
    private float startZPosition;

    public void Awake()
    {
        // This requires PlayerManager.Instance to exist before this Awake runs.
        PlayerManager.Instance.playerRoll = this;
        startZPosition = transform.position.z;
    }

    /// <summary>
    /// The touches steer the roll each frame while it is not stopped.
    /// </summary>
    private void Update()
    {
        if (!Mover.IsRollStoped)
            Mover.UpdateMove(IsOnDeck);
    }

    /// <summary>
    /// Passes the new surface's ingredient type to OnRollupChanging listeners; does nothing if
    /// there are none.
    /// </summary>
    public void SurfaceChanged(ComplexSurface surface)
    {
        OnRollupChanging?.Invoke(surface.IngredientType);
    }

    /// <summary>
    /// The speed trail shows while the multiplier is being collected.
    /// </summary>
    public void Boosting(bool isBoosting)
    {
        Roll.EmissionSpeed(isBoosting);
    }

    /// <summary>
    /// A new roll from the prefab, grown from the player.
    /// </summary>
    private void CreateRoll()
    {
        // The roll becomes a child of this object and gets the inner-ingredient reference after
        // its Setup.
        Roll = Instantiate(rollPrefab, transform).GetComponent<Roll>();
        Roll.Setup(this);
        Roll.InnerIngradient = innerIngraident.GetComponent<Ingradient>();
    }

    [Sirenix.OdinInspector.Button]
    public void DropRoll()
    {
      StartCoroutine(DoDropRoll());
    }

    [Sirenix.OdinInspector.Button]
    public void PickupRoll()
    {
      StartCoroutine(DoPickupRoll());
    }

    private IEnumerator DoDropRoll()
    {
        Roll.IsHint = false;
        // The current roll stays as Roll but is also added to the stash.
        StashRolls.Add(Roll);
        _inPickUpProcess = true;

        Mover.IsRollStoped = false;

        CameraFollower.StartMove(pathDrop);
        Mover.PathCut = sticksDrop;
        // The mover starts on the drop path only when MyTools.MyCoroutine runs this callback,
        // given pathDrop.sampleCount + 1; the camera starts at once.
        MyTools.MyCoroutine(pathDrop.sampleCount + 1, () =>
        {
            Mover.PathCutMove(pathDrop);
            Mover.PathMove(pathDrop);
        });


        // The end of the camera's motion marks the end of the drop. Only then do the gates open
        // and the pickup flag clear.
        while (CameraFollower.IsMoving)
        {
            yield return null;
        }

        InitializeRollGates();
        _inPickUpProcess = false;
    }

    /// <summary>
    /// Shows both gates with their highlighters hidden, and sets IsRuning.
    /// </summary>
    private void InitializeRollGates()
    {
        _rollingPhaseData.RightRollGate.gameObject.SetActive(true);
        _rollingPhaseData.LeftRollGate.gameObject.SetActive(true);
        // The z position is reset to startZPosition, the roll's z when it was made.
        transform.position = new Vector3(transform.position.x, transform.position.y, startZPosition);

        _rollingPhaseData.RightRollGate.RollHighlighter.gameObject.SetActive(false);
        _rollingPhaseData.RightRollGate.InnerIngraidentHighlighter.gameObject.SetActive(false);
        _rollingPhaseData.LeftRollGate.RollHighlighter.gameObject.SetActive(false);
        _rollingPhaseData.LeftRollGate.InnerIngraidentHighlighter.gameObject.SetActive(false);



        IsRuning = true;
    }

    /// <summary>
    /// Unlike the drop, the mover starts on the pickup path at once, and the gates are left as they
    /// are.
    /// </summary>
    private IEnumerator DoPickupRoll()
    {
        _inPickUpProcess = true;
        Mover.PathCutMove(pathPickup);
        Mover.PathMove(pathPickup);

        CameraFollower.StartMove(pathPickup);

        while (CameraFollower.IsMoving)
        {
            yield return null;
        }

        _inPickUpProcess = false;
    }

    /// <summary>
    /// Sets up the first roll of a phase without moving it. The roll stays stopped until DropRoll.
    /// </summary>
    public void Launch(RollingPhaseData rollingPhaseData)
    {
        _rollingPhaseData = rollingPhaseData;
        CreateRoll();

        // Adds the phase's initial rotation to the local rotation with zero duration.
        transform.DORotate(rollingPhaseData.InitialRotation.eulerAngles, 0, RotateMode.LocalAxisAdd);
        transform.localScale = Vector3.one * 0.01f;

        transform.SetLocalPositionAndRotation(_rollingPhaseData.RollStart.transform.localPosition, Quaternion.identity);

        // Moves the level holder to the negated world position of the phase's level object.
        LevelManager.Instance.levelObjectHolder.position = -_rollingPhaseData.LevelObject.transform.position;
        IsRuning = false;
        Mover.IsRollStoped = true;
    }

    /// <summary>
    /// Does the same as Launch after destroying every roll, but uses RollStart's world position as
    /// the local position.
    /// </summary>
    public void Reset(RollingPhaseData rollingPhaseData)
    {
        DestroyRoll();

        _rollingPhaseData = rollingPhaseData;
        CreateRoll();

        transform.localScale = Vector3.one * 0.01f;
        transform.DORotate(rollingPhaseData.InitialRotation.eulerAngles, 0, RotateMode.LocalAxisAdd);
        transform.SetLocalPositionAndRotation(_rollingPhaseData.RollStart.transform.position, Quaternion.identity);

        LevelManager.Instance.levelObjectHolder.position = -_rollingPhaseData.LevelObject.transform.position;
        IsRuning = false;
        Mover.IsRollStoped = true;
    }

    /// <summary>
    /// Destroys the current, hidden and stashed rolls and empties both lists, so they no longer
    /// hold destroyed rolls.
    /// </summary>
    public void DestroyRoll()
    {
        if (Roll != null)
        {
            Destroy(Roll.gameObject);
        }

        Roll = null;

        foreach (Roll roll in _hidedRolls)
        {
            Destroy(roll.gameObject);
        }

        _hidedRolls.Clear();

        foreach (Roll roll in StashRolls)
        {
            Destroy(roll.gameObject);
        }

        StashRolls.Clear();
    }

    /// <summary>
    /// Halts movement, zeroes the rigidbody velocity and returns the camera to automatic look-at.
    /// </summary>
    public void Stop()
    {
        IsRuning = false;
        Mover.IsRollStoped = true;
        Rig3D.velocity = Vector3.zero;
        
        PlayerManager.Instance.lookAtMode = LookAtMode.AutoLookAt;
    }

    private void OnDrawGizmosSelected()
    {
    }
}
