/*
 * Drives wok movement from the left mouse button alone. IsInMoveProcess is true from press to
 * release, and InerciaValue holds a fixed 175 while the button is down and 0 otherwise. A hold
 * timer and two moving points follow the drag and are drawn as debug rays from the press point.
 */
using MoreMountains.NiceVibrations;
using UnityEngine;

public class WokSwipticMove  : IWokMoveable
{
    private bool _isInMoveProcess;
    [SerializeField] private float _inerciaValue = 175;
    
    private float _holdTime;
    private Vector2 firstPressPos;
    private Vector3 secondPressPos;
    private float _swipeDistance = Screen.width / 2;
    
    private Vector2 _dynamicFirstPressPos;
    private Vector2 _dynamicSecondPressPos;
    private Vector2 _velocity;

    public float SwipeDistance => _swipeDistance;
    public bool IsInMoveProcess => _isInMoveProcess;

    public float InerciaValue { get; set; }

    public void Move()
    {
        MouseSwiptic();
    }
    
    private void MouseSwiptic()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _isInMoveProcess = true;

            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

            _dynamicFirstPressPos = firstPressPos;
            _dynamicSecondPressPos = firstPressPos;
            // _velocity takes the press position itself, so its direction later points from the
            // screen origin toward the press.
            _velocity = firstPressPos;
        }

        if (Input.GetMouseButtonUp(0))
        {
            _isInMoveProcess = false;
            // Resetting the timer makes the next press start again in the under-1 branch below.
            _holdTime = 0;
            _dynamicFirstPressPos = firstPressPos;
            _dynamicSecondPressPos = firstPressPos;
        }

        if (Input.GetMouseButton(0))
        {
            InerciaValue = _inerciaValue;

            // This holds the drag as an offset from the press point, not as a screen position.
            secondPressPos = Input.mousePosition - (Vector3)firstPressPos;

            // The timer grows by 200 per second, so it passes 1 after about 5 ms and 150 after
            // 0.75 s.
            _holdTime += Time.deltaTime * 200;

            if (_holdTime < 1f)
            {
                _dynamicFirstPressPos = firstPressPos;
                _dynamicSecondPressPos = firstPressPos;
                _velocity = firstPressPos;
            }
            else if (_holdTime > 150f)
            {
                // The point is pushed _holdTime pixels along _velocity's direction, then pulled
                // toward the drag offset; at 60 fps, 50 × deltaTime is about 0.83 of the way.
                _dynamicSecondPressPos = firstPressPos + _velocity.normalized * _holdTime;
                _dynamicSecondPressPos = Vector3.Lerp(_dynamicSecondPressPos, secondPressPos, 50 * Time.deltaTime);
                _dynamicFirstPressPos = Vector3.Lerp(_dynamicFirstPressPos, firstPressPos, 20 * Time.deltaTime);
            }

            Debug.DrawRay(firstPressPos, _velocity, Color.yellow, 5f);
            Debug.DrawRay(firstPressPos, _dynamicFirstPressPos - firstPressPos, Color.blue, 5f);
            Debug.DrawRay(firstPressPos, _dynamicSecondPressPos - firstPressPos, Color.red, 5f);
        }
        else
            InerciaValue = 0;
    }
}
