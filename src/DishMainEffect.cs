/*
 * Drives a dish's visual effect. Once ActivateOnDishEffect has parented the on-dish effect to a
 * finishing dish, this object follows that dish in x and y every frame, and a coroutine turns on
 * the additional objects while waiting out pause mode. MoveObjectToTarget gathers plate parts, or
 * plate shadows, from a target and reparents them under the moveable object. It then clones that
 * object and slides the clone to its path's end point. UpdateMoveObjectParentToMove later pulls a
 * given parent toward the world origin and restores physics and sorting on its children. Kill
 * hides the extras and tweens the scale back to the value captured in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PathCreation;
using UnityEngine;

public class DishMainEffect : MonoBehaviour
{
    /// <summary>
    /// When true, the spawn coroutine waits a single frame instead of waiting
    /// _delayBetweenSpawnObjects before enabling the extras.
    /// </summary>
    [SerializeField] private bool _immediateSpawn;
    [SerializeField] private Vector3 _startPosition;
    public Vector3 StartPosition => _startPosition;

    [SerializeField] [Header("Spawn Additional")]
    private Transform[] _additionalObjects;

    /// <summary>
    /// This is used once, as the wait before the first additional object is enabled. Outside pause
    /// mode, all the objects are then enabled in the same frame.
    /// </summary>
    [SerializeField] private float _delayBetweenSpawnObjects;
    [SerializeField] private Transform _moveableObject;
    /// <summary>
    /// Scales the per-frame progress step in both MovingObject and UpdatePositionToExit.
    /// </summary>
    [SerializeField] private float _moveableObjectSpeed;
    [SerializeField] private AnimationCurve _moveCurve;
    /// <summary>
    /// Serves as the duration of the Kill scale tween and as the wait before the moved clone is
    /// reparented.
    /// </summary>
    [SerializeField] private float _delayMoveObjectToParent;

    [SerializeField] [Header("Additional Effect")]
    private GameObject _onDishEffect;

    public GameObject OnDishEffect => _onDishEffect;
    [SerializeField] private SpecificLocalTransform _specificLocalTransform;
    /// <summary>
    /// Local scale captured in Awake. Kill tweens back to it and writes it again when the tween is
    /// killed.
    /// </summary>
    private Vector3 _startScale;
    
    /// <summary>
    /// Set by ActivateOnDishEffect even when there is no on-dish effect. Update follows it while it
    /// refers to a live object.
    /// </summary>
    private Transform targetFollow;
    /// <summary>
    /// Gate for SpawnAdditionalObjects. It becomes true only inside the _onDishEffect branch of
    /// ActivateOnDishEffect.
    /// </summary>
    private bool _isTargeted;

    private void Awake()
    {
        _startScale = transform.localScale;
        // Starts at once but does nothing each frame until _isTargeted is set.
        StartCoroutine(SpawnAdditionalObjects());
    }

    private IEnumerator SpawnAdditionalObjects()
    {
        while (!_isTargeted) yield return null;
        // The conditional yields either a timed wait or null, and null simply resumes on the next
        // frame.
        yield return !_immediateSpawn ? new WaitForSeconds(_delayBetweenSpawnObjects) : null;
        foreach (Transform additionalObject in _additionalObjects)
        {
            while (AGameState.CurrentMode == GameMode.Pause) yield return null;
            additionalObject.gameObject.SetActive(true);
        }
        
    }

    /// <summary>
    /// Local position and scale applied to the on-dish effect after it is reparented onto the dish.
    /// </summary>
    [System.Serializable]
    private struct SpecificLocalTransform
    {
        public Vector3 specificPosition;
        public Vector3 specificScale;
    }

    private void Scaling()
    {
        _onDishEffect.transform.localPosition = _specificLocalTransform.specificPosition;
        _onDishEffect.transform.localScale = _specificLocalTransform.specificScale;
    }

    public void ActivateOnDishEffect(Transform finishDish)
    {
        targetFollow = finishDish;
        if (_onDishEffect != null)
        {
            // Reparenting first makes the local position, scale and zero rotation that follow
            // relative to the finish dish.
            _onDishEffect.transform.parent = finishDish.transform;
            Scaling();
            _onDishEffect.transform.localEulerAngles = Vector3.zero;
            // Releases SpawnAdditionalObjects.
            _isTargeted = true;
        }
    }

    public void Kill()
    {
        foreach (Transform item in _additionalObjects)
        {
            item.gameObject.SetActive(false);
        }

        if (_moveableObject != null) _moveableObject.gameObject.SetActive(false);
        // The arrays and effect reference are dropped after hiding. The effect object itself stays
        // parented to the dish.
        _additionalObjects = null;
        _onDishEffect = null;
        // DOTween also fires OnKill when an auto-killed tween completes, so the exact start scale
        // is written whether the tween finishes or is cut short.
        transform.DOScale(_startScale, _delayMoveObjectToParent)
            .SetEase(Ease.OutBack).OnKill(() => gameObject.transform.localScale = _startScale);
    }

    private IEnumerator ScalingParts()
    {
        while (_onDishEffect == null) yield return null;
        if (_onDishEffect != null)
        {
            _onDishEffect.transform.localScale = _specificLocalTransform.specificScale;
            _onDishEffect.transform.localPosition = _specificLocalTransform.specificPosition;
        }
    }

    private void Update()
    {
        if (!targetFollow)
            return;
        // Only x and y follow the target. The current z is kept, so the effect keeps its own
        // depth.
        transform.position = new Vector3(targetFollow.position.x, targetFollow.position.y, transform.position.z);
    }

    /// <summary>
    /// Does nothing without a moveable object. Parts come from PlatePart children of the target.
    /// When that list ends up empty, plate shadows are used instead: the first plate supplies
    /// ShadowTransform and later plates supply Shadow.transform. For example, with one PlatePart
    /// the loop bound is 0, so the list stays empty and the shadow branch runs.
    /// </summary>
    public void MoveObjectToTarget(Transform targetPosition)
    {
        if (_moveableObject != null)
        {
            var parts = targetPosition.GetComponentsInChildren<PlatePart>();
            var plates = targetPosition.GetComponentsInChildren<PlateDish>();
            if (parts.Length > 0)
            {
                var list = new List<Transform>();
                for (int i = 0; i < parts.Length - 1; i++)
                {
                    if (i != parts.Length)
                        list.Add(parts[i].transform);
                }

                if (list.Count == 0)
                {
                    for (var i = 0; i < plates.Length; i++)
                    {
                        var plate = plates[i];
                        if (i >= 1)
                            list.Add(plate.Shadow.transform);
                        else list.Add(plate.ShadowTransform);
                    }
                }


                foreach (var t in list)
                {
                    // Destroyed or inactive entries are skipped.
                    if (t == null || !t.gameObject.activeSelf) continue;
                    // Constant forces are switched off so that none act on the part while it is
                    // carried.
                    ConstantForce2D[] forces = t.gameObject.GetComponentsInChildren<ConstantForce2D>();
                    foreach (var force in forces) force.enabled = false;
                    t.GetComponent<MeshRenderer>().sortingOrder = 100;
                    var renderers = t.GetComponentsInChildren<MeshRenderer>();
                    if (renderers.Length > 0)
                    {
                        foreach (var item in renderers) item.sortingOrder = 90;
                    }

                    // Local x is zeroed, while the y and z written are the part's world values.
                    // The reparent that follows keeps the resulting world position.
                    t.transform.localPosition = new Vector3(0, t.position.y, t.position.z);
                    t.transform.parent = _moveableObject.transform;
                }
            }
            else
            {
                // With no PlatePart children, only the last plate's shadow is raised to order 100,
                // and nothing is reparented.
                plates[plates.Length - 1].Shadow.GetComponent<MeshRenderer>().sortingOrder = 100;
            }

            // Instantiate copies the moveable object together with the parts just parented under
            // it. The copy is what moves, and it must carry a PathCreator.
            var tempPath = Instantiate(_moveableObject).GetComponent<PathCreator>();
            // The clone has no parent here, so zeroing its local position puts it at the world
            // origin.
            tempPath.transform.localPosition = new Vector3(0, 0, 0);
            StartCoroutine(MovingObject(tempPath.transform));
        }
    }

    public void UpdateMoveObjectParentToMove(Transform newParent)
    {
        StartCoroutine(UpdatePositionToExit(newParent));
    }

    private IEnumerator MovingObject(Transform newParent)
    {
        var path = newParent.GetComponent<PathCreator>();
        // The target is the path's point at time 1, using Stop so the end is not wrapped.
        Vector3 target = path.path.GetPointAtTime(1f, EndOfPathInstruction.Stop);
        float progress = 0f;
        while (progress <= 1f)
        {
            // Progress grows by deltaTime × speed ÷ |localPosition| × 0.5 per frame. Example:
            // speed 4 and a local distance of 2 at 60 fps add about 0.0167 per frame, so it takes
            // about 60 frames to pass 1.
            progress += (Time.deltaTime * _moveableObjectSpeed / _moveableObject.localPosition.magnitude) * 0.5f;
            // The curve value at the current progress is the maximum distance moved this frame,
            // not a blend factor.
            newParent.transform.position = Vector3.MoveTowards(newParent.transform.position, target,
                _moveCurve.Evaluate(progress));
            yield return null;
        }

        yield return new WaitForSeconds(_delayMoveObjectToParent);
        // The clone is then moved under this effect's grandparent, which must exist.
        newParent.parent = transform.parent.parent;
    }

    private IEnumerator UpdatePositionToExit(Transform newParent)
    {
        Vector3 target = Vector3.zero;
        float progress = 0f;
        while (progress <= 1f)
        {
            // Fixed step of deltaTime × speed × 1.5. Example: speed 4 at 60 fps adds 0.1 per
            // frame.
            progress += (Time.deltaTime * _moveableObjectSpeed * 3 * 0.5f);
            // Lerping from the current position with a growing factor eases toward the origin. The
            // loop also stops once within 0.1 units.
            newParent.transform.position = Vector3.Lerp(newParent.transform.position, target, progress);
            float distance = Vector3.Distance(newParent.transform.position, target);
            if (distance <= 0.1f) break;
            yield return null;
        }
        
        // Each active child gets its physics back: bodies become dynamic and constant forces are
        // re-enabled, reversing the setup done in MoveObjectToTarget.
        for (var i = 0; i < newParent.childCount; i++)
        {
            var t = newParent.GetChild(i);
            if (t == null || !t.gameObject.activeInHierarchy) continue;
            Rigidbody2D[] bodies = t.gameObject.GetComponentsInChildren<Rigidbody2D>();
            foreach (var rb in bodies) rb.isKinematic = false;
            ConstantForce2D[] forces = t.gameObject.GetComponentsInChildren<ConstantForce2D>();
            foreach (var force in forces) force.enabled = true;
            var meshRenderer = t.GetComponent<MeshRenderer>();
            // Sorting drops to 30 on the child, and then every MeshRenderer returned by
            // GetComponentsInChildren is set to 20.
            if (meshRenderer != null) meshRenderer.sortingOrder = 30;
            var renderers = t.GetComponentsInChildren<MeshRenderer>();
            if (renderers.Length > 0)
                foreach (var item in renderers)
                    item.sortingOrder = 20;

            // Only children that have a second child get decoration sorting.
            if (t.childCount <= 1) continue;
            var decorations = t.GetChild(1).gameObject;
            var decorationRenderers = decorations.GetComponentsInChildren<MeshRenderer>();
            foreach (var decorationRenderer in decorationRenderers)
            {
                // The first four characters of each renderer's object name choose its order: 15,
                // -5, or 10 for anything else. A name shorter than four characters throws on the
                // range.
                var name = decorationRenderer.transform.name[..4];
                decorationRenderer.sortingOrder = name switch
                {
                    "Sing" => 15,
                    "Shad" => -5,
                    _ => 10
                };
            }
        }

        yield return new WaitForSeconds(1f);
        // After a one-second wait, the parent is detached to the scene root.
        newParent.parent = null;
    }
}
