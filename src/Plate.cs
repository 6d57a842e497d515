using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;
public class Plate : MonoBehaviour
{
    /// <summary>
    /// These statics are shared by every plate, so a value set for one plate applies to all of
    /// them.
    /// </summary>
    public static float DropSpeed;
    public static float DropAnimationSpeed;
    public static int DropAnimationType;
    public static bool IsInAction;
    /// <summary>
    /// These scale bounds default to 0.66 and 1.1.
    /// </summary>
    [SerializeField]
    private float _minScale = 0.66f;
    [SerializeField]
    private float _maxScale = 1.1f;
    [SerializeField]
    private AnimationCurve _yCurve;
    [SerializeField]
    private float _curveStrength = 2f;
    [SerializeField]
    private float _stopMoveValue = 0.94f;
    [SerializeField]
    private float _slowMultip = 2f;
    [SerializeField]
    private AnimationCurve _scaleCurve;
    [SerializeField]
    private AnimationCurve _freezeT;
    [SerializeField]
    private PlateRewardEffect _rewardDisplay;
    [SerializeField]
    private Transform[] _soucePositions;
    [SerializeField]
    private Transform _boostDisplayTransform;
    private Quaternion _startRotation;
    private Vector3 _startPosition;
    private Vector3 _startScale;
    private Transform _endPoint;
    private BoxCollider _boxCollider;
    private PlateSwitchPhase _plateSwitch;
    private Animator _animator;
    private bool _isInGrip;
    private bool _isOnTable;
    private float _addScale;
    private bool _isByReward;
    public string plateAdRewardName;
    private bool _isStopped;
    private bool _isByIdle;
    private float t1;
    private Tweener moveTweener;
    private Tweener resetTweener;
    public bool IsStopped => false;

    public Transform BoostDisplayTransform => null;

    public Vector3 StartPosition => default(Vector3);

    public Transform[] SouceTransforms => null;

    public bool IsByReward
    {
        get
        {
            return false;
        }
        set
        {
        }
    }

    public bool IsByIdle
    {
        get
        {
            return false;
        }
        set
        {
        }
    }

    public bool IsInGrip
    {
        get
        {
            return false;
        }
        set
        {
        }
    }

    public void SetAsActive()
    {
    }

    public void SetAsInactive()
    {
    }

    /// <summary>
    /// There are two UpdatePosition overloads, and a call picks one by whether it passes a float.
    /// </summary>
    private void UpdatePosition()
    {
    }

    public void LaunchPlate(Transform endPoint, PlateSwitchPhase plateSwitchPhase)
    {
    }

    /// <summary>
    /// ignoreStopValue is optional and defaults to false, so a plain UpdateState(t) call is the
    /// same as passing false.
    /// </summary>
    public void UpdateState(float t, bool ignoreStopValue = false)
    {
    }

    /// <summary>
    /// OnComplete is optional and may be left null when no callback is needed.
    /// </summary>
    public Tweener DoMoveToPosition(Vector3 position, float delay, Action OnComplete = null)
    {
        return null;
    }

    public Tweener DoTablePlateBack(Vector3 position)
    {
        return null;
    }

    public Tweener DoMoveBack(Vector3[] backPath, float duration)
    {
        return null;
    }

    private void BackToPolka(float t)
    {
    }

    public void PackToTable(Action OnCompleteAction)
    {
    }

    public void OnClickNext()
    {
    }

    private void AddRewardPlateToInventory()
    {
    }

    private void UpdateRotation(float t)
    {
    }

    private void UpdateScale(float t)
    {
    }

    private void UpdatePosition(float t)
    {
    }

    private void Awake()
    {
    }

    /// <summary>
    /// The Button attribute makes this method callable from the inspector as well as from code.
    /// </summary>
    [Button]
    public void Select()
    {
    }
}
