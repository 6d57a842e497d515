/*
 * Controls the TrailRenderers under this object. Start switches them off and clears them. Hide
 * shrinks each trail's start width to zero, then restores the width, stops emitting and clears the
 * trail. Hide needs Start to have run first, because it reads the array that Start fills.
 */
using DG.Tweening;
using UnityEngine;

public class KnifeTrail : MonoBehaviour
{
	private void Start()
	{
		_trails = GetComponentsInChildren<TrailRenderer>();
		for (int i = 0; i < _trails.Length; i++)
		{
			_trails[i].emitting = false;
			_trails[i].Clear();
		}
	}

	public void Hide()
	{
		for (int i = 0; i < _trails.Length; i++)
		{
			// Each tween captures its own copy of the index, because every iteration of a for loop
			// shares the same i.
			int index = i;
			float startWidth = _trails[index].startWidth;
			DOTween.To(() => _trails[index].startWidth, delegate(float v)
			{
				_trails[index].startWidth = v;
			}, 0f, Constants.TRAIL_DISSAPPEARANCE_TIME_SECONDS).SetUpdate(true).SetEase(Ease.Linear)
				.OnComplete(delegate
				{
					// The width is restored only after emitting stops, so the next use of the
					// trail starts at full width.
					_trails[index].startWidth = startWidth;
					_trails[index].emitting = false;
					_trails[index].Clear();
				});
		}
	}

	private TrailRenderer[] _trails;
}
