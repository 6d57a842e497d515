using System;
using DG.Tweening;
using UnityEngine;

public class MoneyParticlePart : MonoBehaviour
{
	public Tweener MoveToPosition(Vector3 targetPosition, float duration, float delay, Action onComplete = null)
	{
		if (_moveTweener != null && _moveTweener.IsPlaying())
		{
			_moveTweener.Kill();
		}
		// Any running move is killed first so two tweens never fight over the transform. The
		// object is destroyed before onComplete runs, so the callback must not touch it.
		_moveTweener = base.transform.DOMove(targetPosition, duration).SetUpdate(true).SetDelay(delay)
			.SetEase(Ease.InCubic)
			.OnComplete(delegate
			{
				UnityEngine.Object.Destroy(base.gameObject);
				if (onComplete != null)
				{
					onComplete();
				}
			});
		return _moveTweener;
	}

	private Tweener _moveTweener;
}
