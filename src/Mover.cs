/*
 * Drags a held object across a horizontal plane in response to touch events, keeping it within a
 * radius of a start point, and animates lift and drop with DOTween. The touch handlers subscribed
 * in OnEnable move a target point, movePoint, and Update eases the object's position toward it
 * every frame. SetMovableObject must hand over an object first, otherwise the begin and end
 * handlers return early. The MoveTo overloads tween this component's own transform instead and
 * raise OnStop. All tweens are held in three tweener fields, and StopAllAnimations kills them
 * before new ones start.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Mover : MonoBehaviour
{
    [SerializeField]
    private Transform startPosition;
    /// <summary>
    /// Serves twice: as the farthest movePoint may get from the start point, and as the height the
    /// object is lifted to when a drag begins.
    /// </summary>
    public float boundingSphereRadius;

    /// <summary>
    /// Fraction per second by which movePoint closes on the finger; Update then smooths the object
    /// toward movePoint using moveSmooth.
    /// </summary>
    [SerializeField]
    private float speed;
    [SerializeField]
    private float moveSmooth;

    private Transform currentMovableObject;
    /// <summary>
    /// The horizontal plane y = 0, which pointer rays are cast against.
    /// </summary>
    private Plane plane;

    private Vector3 movePoint;

    /// <summary>
    /// Offset between where the touch hits the plane and the object's position at grab, so the
    /// object keeps its place relative to the finger instead of jumping to it.
    /// </summary>
    private Vector3 pointerOffset;

    private bool hasCurrentMovableObject;

    private Tweener rotateTweener;
    private Tweener moveTweener;
    private Tweener scaleTweener;

    private Vector2 pos;
    private Vector3 deltaPos;

    public Transform CurrentMovableObject { get => currentMovableObject; }

    public event Action onStartMove;
    public event Action onMove;
    public event Action onStopMove;
    public event Action OnStop;

    private void OnEnable()
    {
        GameEvents.touchStarted += OnBeginDrag;
        GameEvents.touchMoved += OnDrag;
        GameEvents.touchEnded += OnEndDrag;
    }

    private void OnDisable()
    {
        GameEvents.touchStarted -= OnBeginDrag;
        GameEvents.touchMoved -= OnDrag;
        GameEvents.touchEnded -= OnEndDrag;
    }

    void Awake()
    {
        plane = new Plane(Vector3.up, 0f);
    }

    private void Update()
    {
        if (currentMovableObject)
        {
            // Frame-rate scaled easing. With moveSmooth 10 at 60 fps, each frame covers about a
            // sixth of the remaining distance.
            currentMovableObject.position = Vector3.Lerp(currentMovableObject.position, movePoint, Time.deltaTime * moveSmooth);
        }
    }

    private void OnBeginDrag(PointerEventData pointerEventData)
    {
        // With no object held (see SetMovableObject) a touch has nothing to lift.
        if (!currentMovableObject)
            return;

        StopAllAnimations();

        // Tilts the object forward and slightly down while it is held.
        rotateTweener = currentMovableObject.DOLocalRotateQuaternion(Quaternion.LookRotation(Vector3.forward + Vector3.down * 0.2f), 0.2f);

        moveTweener = currentMovableObject.DOMoveY(boundingSphereRadius, 0.2f);
        // onMove is raised once, when the lift finishes, not on every drag step.
        moveTweener.OnComplete(() => { onMove?.Invoke(); });

        scaleTweener = currentMovableObject.DOScale(Vector3.one * 1.1f, 0.1f);

        onStartMove?.Invoke();

        // Together with the next line, this leaves movePoint equal to the object's current
        // position, so nothing jumps at grab.
        pointerOffset = GetPointOnPlane(pointerEventData.position) - currentMovableObject.position;
        movePoint = GetPointOnPlane(pointerEventData.position) - pointerOffset;
    }

    private void OnDrag(PointerEventData pointerEventData)
    {
        Vector3 offsetedPoint = GetPointOnPlane(pointerEventData.position) - pointerOffset;
        Vector3 delta = offsetedPoint - movePoint;

        // Moves a fraction speed × deltaTime of the way toward the finger. With speed 5 and
        // deltaTime 0.02, that is 10%.
        movePoint = movePoint + (delta * speed * Time.deltaTime);

        ClampMovePoint();
    }

    private void OnEndDrag(PointerEventData pointerEventData)
    {
        if (!currentMovableObject)
            return;

        StopAllAnimations();

        rotateTweener = currentMovableObject.DOLocalRotateQuaternion(Quaternion.LookRotation(Vector3.forward), 0.2f);
        // Drops the object back to the start point's height.
        moveTweener = currentMovableObject.DOMoveY(startPosition.transform.position.y, 0.2f);
        scaleTweener = currentMovableObject.DOScale(Vector3.one, 0.2f);

        onStopMove?.Invoke();
    }

    /// <summary>
    /// Moves the object itself to target in time; OnStop fires on arrival.
    /// </summary>
    public void MoveTo(Vector3 target, float time, AnimationCurve curve = null)
    {
        StopAllAnimations();
        moveTweener = transform.DOMove(target, time);
        if (curve != null)
            moveTweener.SetEase(curve);
        moveTweener.OnComplete(() => OnStop?.Invoke());
    }

    /// <summary>
    /// Moves the object along the path from its last point back to its first; onProgress gets
    /// the path parameter, running from 1 to 0.
    /// </summary>
    public void MoveTo(BeziePath path, float time, Action<float> onProgress)
    {
        StopAllAnimations();
        float progress = 1f;
        // The setter writes the position and reports progress on every tween step.
        moveTweener = DOTween.To(() => progress, value =>
        {
            progress = value;
            transform.position = path.GetPoint(progress);
            onProgress?.Invoke(progress);
        }, 0f, time).SetEase(Ease.Linear);
        moveTweener.OnComplete(() => OnStop?.Invoke());
    }

    private Vector3 GetPointOnPlane(Vector2 pointerPosition)
    {
        Ray ray = Camera.main.ScreenPointToRay(pointerPosition);

        if (plane.Raycast(ray, out float distance))
        {
            return ray.origin + (ray.direction * distance);
        }

        // A ray that misses the plane, such as one parallel to it, yields the zero vector.
        return Vector3.zero;
    }

    private void ClampMovePoint()
    {
        Vector3 direction = movePoint - startPosition.transform.position;

        // The bound is a sphere, so it includes height. With radius 2 and a distance of 3, the
        // point is pulled back to distance 2 along the same direction.
        if (direction.magnitude > boundingSphereRadius)
        {
            movePoint = startPosition.transform.position + direction.normalized * boundingSphereRadius;
        }
    }

    public Transform UnsetMovableObject()
    {
        // Captured before clearing so the caller gets back the object that was held.
        Transform movableObject = currentMovableObject;

        SetMovableObject(null);

        return movableObject;
    }

    public void SetMovableObject(Transform movableObject, bool moveToStartPoint = true)
    {
        currentMovableObject = movableObject;
        if (currentMovableObject)
        {
            if (moveToStartPoint)
            {
                Vector3 startPoint = startPosition.transform.position;

                movePoint = startPoint;
                currentMovableObject.position = startPoint;
            }

            // A fresh object has no grab offset until the next drag begins, and its rotation is
            // reset to face forward.
            pointerOffset = default;
            currentMovableObject.rotation = Quaternion.LookRotation(Vector3.forward);

            StopAllAnimations();
        }
    }

    private void StopAllAnimations()
    {
        // Each field stays null until its first tween is created.
        if (rotateTweener != null)
        {
            rotateTweener.Kill();
        }
        if (moveTweener != null)
        {
            moveTweener.Kill();
        }
        if (scaleTweener != null)
        {
            scaleTweener.Kill();
        }
    }
}
