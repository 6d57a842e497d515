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
    public static float DropSpeed = 1f;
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
    private float _progress;
    private Tweener moveTweener;
    private Tweener resetTweener;
    public bool IsStopped => _isStopped;

    public Transform BoostDisplayTransform => _boostDisplayTransform;

    public Vector3 StartPosition => _startPosition;

    public Transform[] SouceTransforms => _soucePositions;

    public bool IsByReward
    {
        get
        {
            return _isByReward;
        }
        set
        {
            _isByReward = value;
        }
    }

    public bool IsByIdle
    {
        get
        {
            return _isByIdle;
        }
        set
        {
            _isByIdle = value;
        }
    }

    public bool IsInGrip
    {
        get
        {
            return _isInGrip;
        }
        set
        {
            _isInGrip = value;
        }
    }

    /// <summary>
    /// The plate is the one in the player's grip; a reward plate shows its effect.
    /// </summary>
    public void SetAsActive()
    {
        _isInGrip = true;
        _rewardDisplay.SetAs(_isByReward);
    }

    /// <summary>
    /// The plate leaves the grip and slides back to its place on the shelf.
    /// </summary>
    public void SetAsInactive()
    {
        _isInGrip = false;
        _rewardDisplay.SetAs(false);
        BackToShelf(_progress);
    }

    /// <summary>
    /// There are two UpdatePosition overloads, and a call picks one by whether it passes a float.
    /// </summary>
    private void UpdatePosition()
    {
        UpdatePosition(_progress);
    }

    public void LaunchPlate(Transform endPoint, PlateSwitchPhase plateSwitchPhase)
    {
        _endPoint = endPoint;
        _plateSwitch = plateSwitchPhase;
        _isStopped = false;
        _isOnTable = false;
        _progress = 0f;
    }

    /// <summary>
    /// ignoreStopValue is optional and defaults to false, so a plain UpdateState(t) call is the
    /// same as passing false.
    /// </summary>
    public void UpdateState(float t, bool ignoreStopValue = false)
    {
        // The way from the shelf to the table ends at _stopMoveValue, where the plate stops.
        if (!ignoreStopValue && t >= _stopMoveValue)
        {
            t = _stopMoveValue;
            _isStopped = true;
        }
        _progress = t;
        UpdatePosition(t);
        UpdateRotation(t);
        UpdateScale(t);
    }

    /// <summary>
    /// OnComplete is optional and may be left null when no callback is needed.
    /// </summary>
    public Tweener DoMoveToPosition(Vector3 position, float delay, Action OnComplete = null)
    {
        moveTweener?.Kill();
        moveTweener = transform.DOMove(position, DropAnimationSpeed).SetDelay(delay).OnComplete(() => OnComplete?.Invoke());
        return moveTweener;
    }

    /// <summary>
    /// Sets the plate down on the table at the position.
    /// </summary>
    public Tweener DoTablePlateBack(Vector3 position)
    {
        resetTweener?.Kill();
        resetTweener = transform.DOMove(position, DropAnimationSpeed);
        return resetTweener;
    }

    public Tweener DoMoveBack(Vector3[] backPath, float duration)
    {
        return null;
    }

    /// <summary>
    /// Slides back along the way from t to the shelf, _slowMultip times slower than it came.
    /// </summary>
    private void BackToShelf(float t)
    {
        _isStopped = false;
        resetTweener?.Kill();
        resetTweener = DOTween.To(() => _progress, x => UpdateState(x), 0f, t * _slowMultip / DropSpeed);
    }

    public void PackToTable(Action OnCompleteAction)
    {
        _isOnTable = true;
        DoTablePlateBack(_endPoint.position).OnComplete(() => OnCompleteAction());
    }

    /// <summary>
    /// The next button takes the stopped plate: it is set on the table and the switch is done.
    /// </summary>
    public void OnClickNext()
    {
        PackToTable(_plateSwitch.Complete);
    }

    private void AddRewardPlateToInventory()
    {
    }

    private void UpdateRotation(float t)
    {
        transform.rotation = Quaternion.Slerp(_startRotation, _endPoint.rotation, t);
    }

    /// <summary>
    /// Small on the shelf, growing by _scaleCurve to full size at the table.
    /// </summary>
    private void UpdateScale(float t)
    {
        transform.localScale = _startScale * Mathf.Lerp(_minScale, _maxScale, _scaleCurve.Evaluate(t));
    }

    /// <summary>
    /// Along the straight way to the table, lifted by _yCurve.
    /// </summary>
    private void UpdatePosition(float t)
    {
        transform.position = Vector3.Lerp(_startPosition, _endPoint.position, t) + Vector3.up * (_yCurve.Evaluate(t) * _curveStrength);
    }

    private void Awake()
    {
        _startPosition = transform.position;
        _startRotation = transform.rotation;
        _startScale = transform.localScale;
    }

    /// <summary>
    /// The Button attribute makes this method callable from the inspector as well as from code.
    /// </summary>
    [Button]
    public void Select()
    {
        _plateSwitch.Select(this);
    }
}
