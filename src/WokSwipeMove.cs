using UnityEngine;

public class WokSwipeMove : IWokMoveable
{
    private bool _isInMoveProcess;

    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;
    private float _swipeDistance = 200;

    public float SwipeDistance => _swipeDistance;

    public float InerciaValue { get; set; }

    public bool IsInMoveProcess => _isInMoveProcess;
    
    public void Move()
    {
#if UNITY_EDITOR
        MouseSwipe();
#elif !UNITY_EDITOR
        TouchSwipe();
#endif
    }
    
    private void TouchSwipe()
    {
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                _isInMoveProcess = true;
                firstPressPos = new Vector2(t.position.x, t.position.y);
            }
            if (t.phase == TouchPhase.Moved)
            {
                secondPressPos = new Vector2(t.position.x, t.position.y);
                currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                currentSwipe.Normalize();
                InerciaValue = t.deltaPosition.magnitude * 2;
            }

            if (t.phase == TouchPhase.Ended)
            {
                _isInMoveProcess = false;
                InerciaValue = 0;
            }
        }
    }

    private void MouseSwipe()
    {
        var mouse = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            _isInMoveProcess = true;
            firstPressPos = new Vector2(mouse.x, mouse.y);
        }

        if (Input.GetMouseButtonUp(0))
        {
            _isInMoveProcess = false;
        }
        if(Input.GetMouseButton(0))
        {
            secondPressPos = new Vector2(mouse.x, mouse.y);

            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
            currentSwipe.Normalize();
            InerciaValue = Vector3.Distance(mouse, firstPressPos);
        }
        else
        {
            InerciaValue = 0;
        }
    }
}
