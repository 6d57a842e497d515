/*
 * Closes the wok's cap and borders from a 0 to 100 value that is driven by the current mover's
 * input. Until LaunchTransformer's 0.6 s delay has passed, Update keeps everything fully closed.
 * After that, each frame it smooths the mover's inertia, eases the centre point back to its rest
 * rotation, and feeds hold and inertia into MakeWokByValue. Once that value reaches 90, it snaps
 * everything closed, disables itself and raises OnWokTransformed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class WokTransformer : MonoBehaviour
{
    [Header("Ignor IK Effect")]
    [SerializeField] private Transform _centerPoint;

    [SerializeField] private WokIK[] _wokBordersIK;
    
    [SerializeField] private Transform[] _rotatePositions;
    
    [SerializeField] private bool _closeBordersOnStart;

    public Transform collectBagPosition;
    
    [Header("Swipe Moving")]
    [SerializeField] private float _fixedInercia;
    [SerializeField] private float _boostInercia;
    
    private IWokMoveable _wokMove;
    private Quaternion _orignRotation;

    public event Action OnWokTransformed;
    private float _inerciaValue;
    private float _fixInercia;
    private int _capId;
    private int _borderId;
    /// <summary>
    /// Cap angles in degrees on the x axis, one per cap step; index 5 (90) means fully closed.
    /// </summary>
    private float[] _capsIKComplete = new float[] { 0, 25, 45, 60, 75, 90 };
    /// <summary>
    /// Border IK steps that _borderId indexes; input values are offset by 20 for each step reached.
    /// </summary>
    private float[] _bordersIKComplete = new float[] { 0, 20, 40, 60, 100 };
    private bool _isSurvingStage;
    private bool _isIncrementCapId;
    private bool _isDecrementCapId;
    private bool _isIncrementBorderId;
    private bool _isDecrementBorderId;
    private bool _boostSwipe;
    
    public Transform CenterPoint => _centerPoint;

    /// <summary>
    /// Takes the wok's foods under the centre point (keeping their world pose), so they turn with
    /// it; called again with the whole list whenever a food is added.
    /// </summary>
    public void Initialize(List<GameObject> foods)
    {
        foreach (var food in foods)
            food.transform.SetParent(_centerPoint, true);
    }
    
    private void Awake()
    {
        // This mover is used until SmoothRotateToLastPos swaps in a WokSwipeMove.
        _wokMove = new WokSwipticMove();

        // Rest rotation that Update slerps the centre point back to, at a rate of 5 per second.
        _orignRotation = _centerPoint.transform.localRotation;
    }

    public void LaunchTransformer()
    {
        StartCoroutine(EnablingSuvingStage());
        
        if (!_closeBordersOnStart) return;
        
        CloseBorders();
    }

    private IEnumerator EnablingSuvingStage()
    {
        yield return new WaitForSeconds(0.6f);

        _isSurvingStage = true;
        enabled = true;
    }
    
    [Button]
    private void CloseBorders()
    {
        _isIncrementCapId = true;
        _isIncrementBorderId = true;
        _centerPoint.localRotation = Quaternion.identity;
    }
    
    [Button]
    private void CloseCompletely()
    {
        _isIncrementCapId = true;
        _isIncrementBorderId = true;
        _centerPoint.localRotation = Quaternion.identity;
        UpdateWokBordersByValue(100);
        UpdateWokCapsByValue(100);
    }

    private void Update()
    {
        if (!_isSurvingStage)
        {
            CloseCompletely();
            return;
        }

        _wokMove.Move();

        _inerciaValue = Mathf.Lerp(_inerciaValue, _wokMove.InerciaValue, Time.deltaTime * 10f);

        _centerPoint.localRotation = Quaternion.Slerp(_centerPoint.localRotation, _orignRotation, Time.deltaTime * 5);

        MakeWokByHold();
        
        MakeWokByInercia();
        
        MakeWokCapToStopAction();
    }

    private void MakeWokByHold()
    {
        if (_wokMove.IsInMoveProcess)
        {
            _isIncrementCapId = false;
            // Hold value is smoothed inertia plus _fixedInercia plus a boost that rises 10 per
            // second, capped at 500. For example, with _fixedInercia at 0, inertia 60 and a boost
            // of 2 give 62.
            _fixInercia = _inerciaValue + _fixedInercia;
            _boostInercia += Time.deltaTime * 10f;

            if (_boostInercia > 500)
                _boostInercia = 500;

            MakeWokByValue(_fixInercia + _boostInercia);
        }
        else
        {
            // The serialized boost field is overwritten here, so its inspector value only counts
            // until the first release.
            _boostInercia = 0;
            _boostSwipe = false;
        }
    }

    private void MakeWokByInercia()
    {
        if (_inerciaValue > 175)
        {
            _isIncrementCapId = false;
            // Above 175, the held value trails the smoothed inertia at a rate of 3.2 per second.
            _fixInercia = Mathf.Lerp(_fixInercia, _inerciaValue, Time.deltaTime * 3.2f);
            
            MakeWokByValue(_fixInercia);
        }
    }

    private void MakeWokCapToStopAction(bool toClose = false)
    {
        // While incrementing is on, the step rises once per frame until its angle reaches 90 at
        // index 5. Holding and strong inertia switch incrementing off.
        if (_isIncrementCapId)
            if (_capsIKComplete[_capId] < 90 && toClose == false)
                _capId++;
        if (toClose == true)
        {
            if (_capId < 0)
                _capId = 0;

            if (_capsIKComplete[_capId] < 90)
                _capId++;
        }

        if (_isDecrementCapId)
            if (_capsIKComplete[_capId] >= 0)
                _capId--;
    }

    private void MakeWokByValue(float v)
    {
        v = Mathf.Clamp(v, 0, 100);

        // Values of 90 or more snap everything closed instead of animating.
        // Closing the wok ends the transformer and raises OnWokTransformed once.
        if (v >= 90)
        {
            CloseCompletely();
            enabled = false;
            OnWokTransformed?.Invoke();
            return;
        }

        // Pulls v 15% of the way toward 90; for example, 50 becomes 56.
        v = Mathf.Lerp(v, 90, 0.15f);

        UpdateWokCapsByValue(v);

        // For example, with _borderId 0 and v 56, the threshold falls between 0 and 20, so the
        // step jumps to a random 1, 2 or 3. It can never pass index 3.
        if (v >= Random.Range(_bordersIKComplete[_borderId], _bordersIKComplete[_borderId + 1]) && v > 20 &&
            _borderId < _bordersIKComplete.Length - 2)
            _isIncrementBorderId = true;
        else
            _isIncrementBorderId = false;

        if (_isIncrementBorderId)
            _borderId = Random.Range(_borderId + 1, _bordersIKComplete.Length - 1);

        // For example, v 56 at step 2 feeds 16, which becomes 51 once UpdateWokBordersByValue adds
        // 35.
        UpdateWokBordersByValue(v - (_borderId * 20f));

        if (v >= 90)
        {
            CloseCompletely();
        }
    }

    private void UpdateWokBordersByValue(float v)
    {
        int i = 0;
        foreach (var wokIK in _wokBordersIK)
        {
            // Borders before the current step stay at that step's value plus 35; at step 3, the
            // fourth border is held too. For example, at step 2, borders 0 and 1 get 75.
            if (i < _borderId || _borderId == 3 && i == 3)
                wokIK.UpdateIKValue(_bordersIKComplete[_borderId] + 35);
            else
                wokIK.UpdateIKValue(v + 35);

            i++;
        }
    }

    private void UpdateWokCapsByValue(float v)
    {
        // For example, with _capId 2, positions 1 and 2 take the next step's 60°, and the rest
        // take v; at step 5 all take 90°.
        int i = 1;
        foreach (var rotatePosition in _rotatePositions)
        {
            int nextCapId = Mathf.Clamp(_capId + 1, 0, _capsIKComplete.Length - 1);

            if (i < _capId + 1 || _capId == _capsIKComplete.Length - 1)
                rotatePosition.localRotation = Quaternion.Euler(_capsIKComplete[nextCapId], 0, 0);
            else
                rotatePosition.localRotation = Quaternion.Euler(v, 0, 0);
            i++;
        }
    }

    private void CloseTutorial()
    {
        TransactionService.Container.Resolve<HUD>().transitionTutorial.SetActive(false);
    }

    private void SmoothRotateToLastPos()
    {
        // Switches to swipe input and sets a zero rest rotation, which Update then eases toward.
        _wokMove = new WokSwipeMove();
        _orignRotation = Quaternion.Euler(Vector3.zero);
    }
}
