/*
 * Controls a drop's sprites. Awake hides the third sprite, moves it onto the first, and prepares
 * paused fade-outs for the first two. LateUpdate pauses or plays those fades depending on the game
 * mode. SetColor retints every sprite while keeping each sprite's alpha.
 */
using UnityEngine;
using DG.Tweening;

public class DropPartiecle : MonoBehaviour
{
    private SpriteRenderer[] _sprites;
    private float _duration;
    private float _currentTime;
    [SerializeField] private AnimationCurve _curve;

    private Tweener[] tweener = new Tweener[2]; 

    private void Awake()
    {
        _sprites = GetComponentsInChildren<SpriteRenderer>();
        // Needs at least three SpriteRenderer children, indexed in hierarchy order.
        Color temp = _sprites[2].color;
        _sprites[2].color = new Color(temp.r, temp.g, temp.b, 0);
        _sprites[2].transform.localPosition = _sprites[0].transform.localPosition;

        tweener[0] = _sprites[0].DOFade(0f, 0.35f).SetDelay(0.15f);
        tweener[1] = _sprites[1].DOFade(0f, 0.35f).SetDelay(0.15f);

        tweener[0].Pause();
        tweener[1].Pause();
    }

    private void LateUpdate()
    {
        // Both branches check IsEndFor(0.15f) on the first tween. In pause mode both fades are
        // paused, and otherwise a paused pair is played again.
        if (AGameState.CurrentMode == GameMode.Pause && tweener[0].IsEndFor(0.15f))
        {
            tweener[0].Pause();
            tweener[1].Pause();
        }
        else if(tweener[0].IsEndFor(0.15f) && tweener[0].IsPaused())
        {
            tweener[0].Play();
            tweener[1].Play();
        }
    }

    public void SetColor(Color color, float duration)
    {
        foreach (var item in _sprites)
        {
            item.DOColor(new Color(color.r, color.g, color.b, item.color.a), duration);
        }

        // Only the first fade tween gets the new end value and duration. With snapStartValue true,
        // its start is re-read from the current value.
        tweener[0].ChangeEndValue(color, duration, true);
    }

    void SetFill(float value)
    {
        _curve.AddKey(Time.timeSinceLevelLoad + _duration, 0);

        if(_currentTime <= value)
        {
            // Advances toward value at 1/_duration per second, and drops back to zero once value
            // falls below the current level.
            _currentTime = Mathf.MoveTowards(_currentTime, value, Time.deltaTime/ _duration);
        }
        else
        {
            _currentTime = 0f;
        }


        foreach (var item in _sprites)
        {
            item.material.SetFloat("Vector1_56b29309d299413984aa84693041cd1d", _currentTime);
        }
    }
}
