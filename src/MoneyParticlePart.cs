using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Money that flies on the UI: a burst of AmountOfParticles coins showing the amount it carries.
/// </summary>
public class MoneyParticlePart : PoolableObject
{
	[SerializeField] private TMP_Text _amountText;

	[SerializeField] private float _shiningDuration = 0.5f;

	public int AmountOfParticles { get; set; } = 1;

	private void OnEnable()
	{
		if (TryGetComponent(out ParticleSystem particles))
			particles.Emit(AmountOfParticles);
	}

	/// <summary>
	/// Shows the amount and rises a little before it is gone.
	/// </summary>
	public void Init(int amount)
	{
		ShowAmount(amount);
		MoveToPosition(transform.position + Vector3.up * 100f, 1f, 0f);
	}

	/// <summary>
	/// Flies from position to targetPosition in duration; onArrive is told at once when it lands.
	/// </summary>
	public void Initialize(Vector2 position, Vector3 targetPosition, int amount, float duration, Action<float> onArrive)
	{
		transform.position = position;
		ShowAmount(amount);
		MoveToPosition(targetPosition, duration, 0f);
		onArrive?.Invoke(duration);
	}

	public void InitializeShining(int amount, RectTransform target, Action<float> onArrive)
	{
		Initialize(transform.position, target.position, amount, _shiningDuration, onArrive);
	}

	private void ShowAmount(int amount)
	{
		if (_amountText != null)
			_amountText.text = "+" + Format.Number(amount);
	}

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
