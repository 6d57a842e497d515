using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Intro
{
	/// <summary>
	/// The show between two steps of a level: the order's progress scrolls on from where the step
	/// left it to its end, then the next step begins.
	/// </summary>
	public class Intro : Singleton<Intro>
	{
		[SerializeField] private float duration = 0.5f;

		public IEnumerator Sequence(float sizeProgress, Action onComplete)
		{
			yield return DOTween.To(() => sizeProgress, x => Order.ScrollRect.horizontalNormalizedPosition = x, 1f, duration).WaitForCompletion();
			onComplete();
		}
	}
}
