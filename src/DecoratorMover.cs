/*
 * Drags one held decorator under the pointer across the plane y = 0, keeps it within
 * boundingSphereRadius of its target, and hands decorators in and out. Presses and releases go
 * through the held decorator's Down, Move and Up events, which this component handles while
 * enabled. Between Down and Up, Update raises Move each frame and places the decorator at
 * movePoint. SetDecorator returns any held decorator, then scales, moves and turns the new one
 * into place before calling its Init. ReturnDecorator shrinks, spins and moves the held one to its
 * return point and raises OnDecoratorReturnEvent when the shrink ends.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class DecoratorMover : MonoBehaviour
{
    [SerializeField] private Transform startPosition;
    [SerializeField] private float boundingSphereRadius;
    [SerializeField] private float speed;
    [SerializeField] private float moveSmooth;

    private Decorator currentDecorator;
    private Vector3 startDecoratorScale;
    private Plane plane;
    private Vector3 movePoint;
    /// <summary>
    /// Offset from the pointer's plane point to the decorator at drag start, so the decorator keeps
    /// its grip point instead of jumping under the pointer.
    /// </summary>
    private Vector3 pointerOffset;
    private bool hasCurrentDecorator;
    private Tweener rotateTweener;
    private Tweener moveTweener;
    private Tweener scaleTweener;
    /// <summary>
    /// True from OnBeginDrag until OnEndDrag; gates Update and OnMouseUp.
    /// </summary>
    private bool isDragBegining;
    /// <summary>
    /// Last drag step divided by speed, used by SetDecorator to place the next decorator.
    /// </summary>
    private Vector3 deltaPos;

    /// <summary>
    /// Set once the decoration is over and the player runs on.
    /// </summary>
    public static bool runFast;

    public UnityEvent<Decorator> OnDecoratorReturnEvent = new UnityEvent<Decorator>();
    public TakeEvent OnDecoratorTakeEvent = new TakeEvent();
    public UnityEvent OnDecoratorTouchDecoratorFallEvent = new UnityEvent();
    
    public Decorator CurrentDecorator => currentDecorator;
    
    private void OnEnable()
    {
        // Handlers attach to whichever decorator is current at enable time. Disabling in
        // ReturnDecorator detaches them from the old one before SetDecorator replaces it.
        currentDecorator.Event.Down.Add(OnBeginDrag);
        currentDecorator.Event.Move.Add(OnDrag);
        currentDecorator.Event.Up.Add(OnEndDrag);
    }

    private void OnDisable()
    {
        currentDecorator.Event.Down.Subtrack(OnBeginDrag);
        currentDecorator.Event.Move.Subtrack(OnDrag);
        currentDecorator.Event.Up.Subtrack(OnEndDrag);
    }

    private void Awake()
    {
        movePoint = startPosition.position;
        plane = new Plane(Vector3.up, 0);
    }

    private void Update()
    {
        if (!isDragBegining)
            return;
        
        currentDecorator.Event.Move.Invoke(PointerData());
        currentDecorator.transform.position = movePoint;
    }

    /// <summary>
    /// A press on another decorator takes it from the box; a press while this mover holds its
    /// decorator begins the drag and lets the decorator fall to decorate.
    /// </summary>
    public void OnMouseDown()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // A miss, or a hit on the held decorator, leads to the drag branch below.
        Decorator touched = Physics.Raycast(ray, out RaycastHit hit) ? hit.collider.GetComponentInParent<Decorator>() : null;
        if (touched != null && touched != currentDecorator)
        {
            // SetDecorator is passed as the callback, so the listener decides whether and when the
            // touched decorator is handed over.
            OnDecoratorTakeEvent.Invoke(touched, SetDecorator);
        }
        else if (isActiveAndEnabled)
        {
            currentDecorator.Event.Down.Invoke(PointerData());
            OnDecoratorTouchDecoratorFallEvent.Invoke();
        }
    }

    /// <summary>
    /// Releasing a drag lets the decorator go back to the box.
    /// </summary>
    public void OnMouseUp()
    {
        if (!isDragBegining)
            return;

        // Up runs OnEndDrag, which snaps the decorator back to startPosition and ends the drag
        // before the return tweens start.
        currentDecorator.Event.Up.Invoke(PointerData());
        ReturnDecorator();
    }

    private PointerEventData PointerData()
    {
        return new PointerEventData(EventSystem.current) { position = Input.mousePosition };
    }

    private void OnBeginDrag(PointerEventData pointerEventData)
    {
        if (CurrentDecorator == null)
            return;
        
        Vector3 pointOnPlane = GetPointOnPlane(pointerEventData.position);
        pointerOffset = currentDecorator.transform.position - pointOnPlane;
        isDragBegining = true;
    }

    private void OnDrag(PointerEventData pointerEventData)
    {
        if (CurrentDecorator == null)
            return;
        
        Vector3 pointOnPlane = GetPointOnPlane(pointerEventData.position);
        Vector3 previousPoint = movePoint;
        movePoint = pointOnPlane + pointerOffset;
        // Computed before ClampMovePoint, so it holds the unclamped step: with speed 5, a step of
        // 0.5 along x gives (0.1, 0, 0).
        deltaPos = (movePoint - previousPoint) / speed;

        ClampMovePoint();
    }

    private void OnEndDrag(PointerEventData pointerEventData)
    {
        if (CurrentDecorator == null)
            return;

        CurrentDecorator.transform.position = startPosition.position;
        isDragBegining = false;
    }

    private Vector3 GetPointOnPlane(Vector2 pointerPosition)
    {
        Ray ray = GameObject.FindGameObjectWithTag("MainCamera")
            .GetComponent<Camera>().ScreenPointToRay(pointerPosition);
        plane.Raycast(ray, out var distanceFromTheRayOrigin);
        return ray.GetPoint(distanceFromTheRayOrigin);
    }

    private void ClampMovePoint()
    {
        // After SetDecorator, startPosition is the current decorator's RotationTarget, so the
        // sphere is centred where that decorator sits.
        Vector3 offset = movePoint - startPosition.position;
        float offsetMagnitude = offset.magnitude;
        offset.Normalize();

        if (offsetMagnitude < boundingSphereRadius)
            return;

        // The Lerp parameter is clamped to 0..1 and the distance is at least the radius here, so
        // the point is held at the radius: with radius 2, at distance 2.5 or 5 it moves to 2.
        float clampedMagnitude = Mathf.Lerp(0, boundingSphereRadius, Mathf.Pow(offsetMagnitude / boundingSphereRadius, 1));

        offset *= clampedMagnitude;
        movePoint = startPosition.position + offset;
    }

    public Decorator ReturnDecorator()
    {
        StartCoroutine(SetDecoratorCoroutine());
        // The returned decorator no longer takes the drag; Init of the next one enables the mover.
        enabled = false;
        
        // The decorator, its return transform and its target are kept in locals, so the callback
        // still acts on this decorator after SetDecorator replaces currentDecorator.
        var returned = currentDecorator;
        var returnTransform = currentDecorator.Return.transform;
        var rotationTarget = currentDecorator.Return.RotationTarget;
        StopAllAnimations();

        // The decorator shrinks as it goes back; the box's OnReturnDecorator gives it its scale again.
        scaleTweener = returnTransform.DOScale(0, 1).OnComplete(() =>
        {
            returnTransform.SetParent(rotationTarget);
            OnDecoratorReturnEvent.Invoke(returned);
        });
        rotateTweener = returnTransform
            .DOLocalRotate(new Vector3(0, 0, 360), 1f, RotateMode.FastBeyond360)
            .SetEase(Ease.OutSine);
        moveTweener = returnTransform.DOMove(rotationTarget.position, 1).SetEase(Ease.InOutSine).SetEase(Ease.InOutSine);
        
        return currentDecorator;
    }

    public void SetDecorator(Decorator decorator)
    {
        if (CurrentDecorator != null)
        {
            ReturnDecorator();
        }

        StartCoroutine(SetDecoratorCoroutine());
        
        decorator.transform.SetParent(transform);
        currentDecorator = decorator;

        // Read before the scale is zeroed below: a local scale of (2,2,2) with
        // DecoratorRadiusScale 2 gives a target scale of (1,1,1).
        startDecoratorScale = decorator.transform.localScale / decorator.DecoratorRadiusScale;
        currentDecorator.transform.localScale = Vector3.zero;

        var rotationTarget = currentDecorator.RotationTarget;
        var targetPos = rotationTarget.position;
        
        // The decorator starts off its target by the last drag step times GetDeltaHeight, then
        // tweens onto the target over 0.5 s.
        Vector3 normalizePoint = targetPos + deltaPos * currentDecorator.GetDeltaHeight;
        currentDecorator.transform.position = normalizePoint;

        // From here on, the drag sphere and the release snap use this decorator's RotationTarget.
        startPosition = rotationTarget;
        
        StopAllAnimations();
        scaleTweener = currentDecorator.transform.DOScale(startDecoratorScale, 0.5f);
        
        moveTweener =
            currentDecorator.transform.DOMove(targetPos, 0.5f).OnComplete(() => currentDecorator.Init(this));
        rotateTweener = currentDecorator.transform.DOLocalRotate(rotationTarget.localEulerAngles, 0.5f);
    }

    private IEnumerator SetDecoratorCoroutine()
    {
        yield return null;
        // Evaluated a frame after the call, when currentDecorator has its new value.
        hasCurrentDecorator = CurrentDecorator != null;
    }

    private void StopAllAnimations()
    {
        rotateTweener?.Kill();
        moveTweener?.Kill();
        scaleTweener?.Kill();
    }

    /// <summary>
    /// Taking a decorator: the listeners hear the decorator touched and the mover's SetDecorator to
    /// hand it over; listeners without arguments are told only that a decorator is taken.
    /// </summary>
    [Serializable]
    public class TakeEvent : UnityEvent<Decorator, Action<Decorator>>
    {
        /// <summary>
        /// Has no SerializeField, so it holds only listeners added at run time through the
        /// overloads below.
        /// </summary>
        private UnityEvent taken = new UnityEvent();

        public void AddListener(UnityAction call) => taken.AddListener(call);
        public void RemoveListener(UnityAction call) => taken.RemoveListener(call);

        /// <summary>
        /// Hides rather than overrides the base Invoke, so a call through a
        /// UnityEvent&lt;Decorator, Action&lt;Decorator&gt;&gt; reference skips the argument-less
        /// listeners.
        /// </summary>
        public new void Invoke(Decorator decorator, Action<Decorator> setDecorator)
        {
            taken.Invoke();
            base.Invoke(decorator, setDecorator);
        }
    }
}
