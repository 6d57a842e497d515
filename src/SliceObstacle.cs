/*
 * Moves an obstacle toward a side target near a knife, attaches it to the knife with particles
 * once it passes a height limit in range, and reports it to the player's obstacle manager when it
 * rises past its lower marker. Start picks the knife by height against the player; while a target
 * is set, Update eases y and z and reruns the knife checks, and the animator runs only without a
 * target.
 */
using DG.Tweening;
using UnityEngine;

public class SliceObstacle : MonoBehaviour
{
    [SerializeField] 
    private int _obstacleInfluence = 4;
    
    [SerializeField]
    private GameObject _deathParticlePrefab;

    [SerializeField] 
    private float _smoothTimeToTarget;

    [SerializeField] 
    private Animator _animator;
    
    [Header("Y")] 
    [SerializeField] 
    private Transform _minY;
    [SerializeField] 
    private Transform _maxY;
    
    [Header("Z")]
    [SerializeField]
    private Transform _minZ;
    [SerializeField]
    private Transform _maxZ;
    
    private SlicePlayer _slicePlayer;

    private Transform _targetPosition;

    private Transform _knifeTransform;

    private Vector3 _velocity;

    private bool _isPassed;
    
    private bool IsPositionOverKnife => transform.position.y < _maxY.position.y;
    private bool IsPositionPassed => transform.position.y >= _minY.position.y;
    /// <summary>
    /// Horizontally in the knife's range; each kill sets its own height against the knife.
    /// </summary>
    private bool IsInSlicePosition => IsInSliceZPosition;
    private bool IsInSliceYPosition => transform.position.y >= _knifeTransform.position.y &&
                                       transform.position.y <= _knifeTransform.position.y + _obstacleInfluence;
    
    
    /// <summary>
    /// Compares world x, bounds included: knife x 2 and influence 4 accept x from -2 to 6.
    /// </summary>
    private bool IsInSliceZPosition => transform.position.x >= _knifeTransform.position.x - _obstacleInfluence &&
                                       transform.position.x <= _knifeTransform.position.x + _obstacleInfluence;

    
    private void Start()
    {
        _velocity = Vector3.zero;
        _slicePlayer = SlicePlayer.SingletonStatic;
        // The player at or above the obstacle selects the downward knife, otherwise the upward
        // one.
        _knifeTransform = (_slicePlayer.transform.position.y >= transform.position.y
            ? _slicePlayer.DownwardsKnife.transform
            : _slicePlayer.UpwardsKnife.transform);
    }

    private void Update()
    {
        if(_animator != null)
            _animator.enabled = _targetPosition is null;
        
        if (_targetPosition == null)
            return;

        UpdatePosition();
        CheckForCompletion();
    }

    private void CheckForCompletion()
    {
        // _isPassed makes the report happen only once.
        if (!IsPositionPassed || _isPassed){ return;}
        _isPassed = true;
        SetAsChildOf(null);

        int knifeMultiplier;
        if (_slicePlayer.CurrentKnifeId == SlicePhysic.KnifeId.Downwards)
        {
            knifeMultiplier = transform.position.x >= 0 ? 1 : -1;
        }
        else
        {
            knifeMultiplier = transform.position.x >= 0 ? -1 : 1;
        }

        // The product is +1 for x ≥ 0 and -1 for x < 0 with either knife: Downwards (1) × ±1,
        // Upwards (-1) × ∓1.
        _slicePlayer.ObstaclesManager.IncrementStrategyCount((int) _slicePlayer.CurrentKnifeId * knifeMultiplier);
        
        _slicePlayer.ObstaclesManager.CheckStrategyCompletion();
        _slicePlayer.ObstaclesManager.CheckForWin();
        _slicePlayer.FishSlicePhase.UpdateBadObstacleInfluence(_obstacleInfluence);
        
        Destroy(gameObject);
    }

    private void OnTheKnife()
    {
        if (IsPositionOverKnife)
            OnOverTheKnife();
        else
            OnUnderTheKnife();
    }
    private void OnOverTheKnife()
    {
        int knifeMultiplier;

        if (_slicePlayer.CurrentKnifeId == SlicePhysic.KnifeId.Downwards)
        {
            knifeMultiplier = transform.position.x >= 0 ? 1 : -1;
        }
        else
        {
            knifeMultiplier = transform.position.x >= 0 ? -1 : 1;
        }
        
        
        // Both knives pick _maxZ for x ≥ 0 and _minZ otherwise; kill height is influence above the
        // knife for Downwards and 2.25 × influence for Upwards, e.g. 4 and 9.
        if (_slicePlayer.CurrentKnifeId == SlicePhysic.KnifeId.Downwards)
        {
            _targetPosition = knifeMultiplier > 0 ? _maxZ : _minZ;
            if (transform.position.y >= _knifeTransform.position.y + _obstacleInfluence &&
                IsInSlicePosition)
            {
                Kill();
            }
        }
        else
        {
            _targetPosition = knifeMultiplier > 0 ? _minZ : _maxZ;

            if (transform.position.y >= _knifeTransform.position.y + _obstacleInfluence * 2.25f &&
                IsInSlicePosition)
            {
                Kill();
                Debug.Log("Died");
            }
        }
    }

    private void OnUnderTheKnife()
    {
        _targetPosition = _maxZ;

        // Kills when more than 1.5 × influence below the knife, e.g. 6 units with influence 4.
        if (transform.position.y + _obstacleInfluence * 3.0f * 0.5f < _knifeTransform.position.y &&
            IsInSlicePosition)
        {
            Kill();
        }
    }
    
    private void SetAsChildOf(Transform newParent)
    {
        // Same parent: nothing happens, so enabled is not flipped again.
        if (transform.parent == newParent)
            return;
        
        // Children such as Kill's particles stay in place; world position is kept and enabled
        // flips, so a reparent from a running Update turns this component off.
        transform.DetachChildren();
        transform.SetParent(newParent, true);
        enabled = !enabled;
    }

    private void Kill()
    {
        if(_animator != null)
            _animator.enabled = false;
        
        SetAsChildOf(_knifeTransform);

        // Particles take the knife's rotation and ride with this obstacle.
        Instantiate(_deathParticlePrefab, transform.position, _knifeTransform.rotation, transform);
    }

    void UpdatePosition()
    {
        float posZ = transform.position.z;
        float posY = transform.position.y;

        // Y and z ease separately, each keeping its velocity across frames; x never changes.
        posZ = Mathf.SmoothDamp(posZ, _targetPosition.position.z, ref _velocity.z, _smoothTimeToTarget);
        posY = Mathf.SmoothDamp(posY, _targetPosition.position.y, ref _velocity.y, _smoothTimeToTarget);
        
        transform.position = new Vector3(transform.position.x, posY, posZ);
        
        OnTheKnife();
    }
    
    private void OnDrawGizmos()
    {
        Debug.DrawLine(_minZ.position, _maxZ.position, Color.blue);
        Debug.DrawLine(_minY.position, _maxY.position, Color.magenta);
    }
}
