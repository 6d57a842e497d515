using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Tweens of a plain value that DOTween has no shortcut for.
/// </summary>
public static class DoTweenX
{
	/// <summary>
	/// Punches a value from 1 by strength and back to 1 over duration, swinging vibrato more times;
	/// elasticity 0 ends each swing at 1, 1 lets it swing past.
	/// </summary>
	public static Tweener Punch(float duration, Action<float> setter, float strength, int vibrato, float elasticity, float delay)
	{
		return DOTween.To(t => setter(1f + strength * (1f - t) * Mathf.Sin(Mathf.PI * (vibrato + 1) * t) * (t * (vibrato + 1) % 2f < 1f ? 1f : elasticity)), 0f, 1f, duration).SetDelay(delay);
	}
}
