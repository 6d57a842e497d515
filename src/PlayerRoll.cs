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

    public float MaxHeightPosition => maxHeightPosition;
    /// <summary>
    /// The allowed height band is fixed at 1.4 units below the maximum.
    /// </summary>
    public float MinHeightPosition => maxHeightPosition - 1.4f;

    public Roll Roll { get; private set; }

    private RollMover mover;
    /// <summary>
    /// The component is looked up lazily and cached after the first non-null result.
    /// </summary>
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

    private List<Roll> stashRolls = new List<Roll>();
    public List<Roll> StashRolls => stashRolls;

    private bool _inPickUpProcess;
    public bool IsInPickUpProcess => _inPickUpProcess;
    public bool IsRuning { get; private set; }

    /// <summary>
    /// Get-only auto properties with no initializer, so they always read 0.
    /// </summary>
    public float TotalLenghtGoodSurfaces { get; }
    public float TotalLenghtBadSurfaces { get; }

    private List<Roll> _hidedRolls = new List<Roll>();
    public LevelObject CurrentRollLevelObject => _rollingPhaseData.LevelObject;


    public RollingPhaseData RollingPhaseData => _rollingPhaseData;
    private RollingPhaseData _rollingPhaseData;

    private float startZPosition;

    public void Awake()
    {
        // This requires PlayerManager.singleton to exist before this Awake runs.
        PlayerManager.singleton.playerRoll = this;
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

    /// <summary>
    /// Stashes the current roll, then runs the drop path. The roll is marked in the pickup process
    /// until the camera finishes moving.
    /// </summary>
    private IEnumerator DoDropRoll()
    {
        Roll.IsHint = false;
        StashRolls.Add(Roll);
        _inPickUpProcess = true;

        Mover.IsRollStoped = false;

        CameraFollower.StartMove(pathDrop);
        Mover.PathCut = sticksDrop;
        // The movement is delayed by the path's sample count plus one. The MyCoroutine helper's
        // unit for this count is not shown here.
        MyTools.MyCoroutine(pathDrop.sampleCount + 1, () =>
        {
            Mover.PathCutMove(pathDrop);
            Mover.PathMove(pathDrop);
        });


        while (CameraFollower.IsMoving)
        {
            yield return null;
        }

        InitializeRollGates();
        _inPickUpProcess = false;
    }

    private void InitializeRollGates()
    {
        _rollingPhaseData.RightRollGate.gameObject.SetActive(true);
        _rollingPhaseData.LeftRollGate.gameObject.SetActive(true);
        // The z position is reset to startZPosition, which nothing shown here ever assigns.
        transform.position = new Vector3(transform.position.x, transform.position.y, startZPosition);

        _rollingPhaseData.RightRollGate.RollHighlighter.gameObject.SetActive(false);
        _rollingPhaseData.RightRollGate.InnerIngraidentHighlighter.gameObject.SetActive(false);
        _rollingPhaseData.LeftRollGate.RollHighlighter.gameObject.SetActive(false);
        _rollingPhaseData.LeftRollGate.InnerIngraidentHighlighter.gameObject.SetActive(false);



        IsRuning = true;
    }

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

    public void Launch(RollingPhaseData rollingPhaseData)
    {
        _rollingPhaseData = rollingPhaseData;

        // The initial rotation is added to the current rotation in local space, and
        // SetLocalPositionAndRotation then sets the rotation to identity.
        transform.DORotate(rollingPhaseData.InitialRotation.eulerAngles, 0, RotateMode.LocalAxisAdd);
        transform.localScale = Vector3.one * 0.01f;

        // Launch uses the start's localPosition, while Reset uses its world position.
        transform.SetLocalPositionAndRotation(_rollingPhaseData.RollStart.transform.localPosition, Quaternion.identity);

        // The level holder is offset by the negative of the level object's position, so that level
        // sits at the origin.
        LevelManager.singleton.levelObjectHolder.position = -_rollingPhaseData.LevelObject.transform.position;
        IsRuning = false;
        Mover.IsRollStoped = true;
    }

    public void Reset(RollingPhaseData rollingPhaseData)
    {
        // The current roll, the hidden rolls and the stashed rolls are all destroyed, and both
        // lists are emptied.
        DestroyRoll();

        _rollingPhaseData = rollingPhaseData;

        transform.localScale = Vector3.one * 0.01f;
        transform.DORotate(rollingPhaseData.InitialRotation.eulerAngles, 0, RotateMode.LocalAxisAdd);
        transform.SetLocalPositionAndRotation(_rollingPhaseData.RollStart.transform.position, Quaternion.identity);

        LevelManager.singleton.levelObjectHolder.position = -_rollingPhaseData.LevelObject.transform.position;
        IsRuning = false;
        Mover.IsRollStoped = true;
    }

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

    public void Stop()
    {
        IsRuning = false;
        Mover.IsRollStoped = true;
        
        PlayerManager.singleton.lookAtMode = LookAtMode.AutoLookAt;
    }

    private void OnDrawGizmosSelected()
    {
    }
}
