/*
 * Drives a pair of curtain panels (plus an optional animator) that close when a target comes
 * within distanceTrigger and open again once it moves away. Awake registers the curtain with
 * CurtainManager, and something else must supply the target through the Target setter. Update
 * turns the distance into enter and exit events, and OnEnter and OnExit start the matching
 * animations.
 */
using DG.Tweening;
using UnityEngine;

public class Curtain : MonoBehaviour
{
	private void Awake()
	{
		// Registration is skipped when no CurtainManager instance exists when Awake runs.
		if (CurtainManager.Instance)
		{
			CurtainManager.Instance.RegisterCurtain(this);
		}
	}

	private void Update()
	{
		// A zero distanceTrigger or an unset target turns the distance check off.
		if (target != null && distanceTrigger != 0f)
		{
			float distance = Vector3.Distance(base.transform.position, target.position);
			// isEnter makes each crossing fire only once rather than on every frame inside the
			// range.
			if (distance <= distanceTrigger && !isEnter)
			{
				isEnter = true;
				OnEnter();
			}
			else if (distanceTrigger + 1f <= distance && isEnter)
			{
				isEnter = false;
				OnExit();
			}
		}
	}

	private void OnEnter()
	{
		if (_curtainAnimator != null)
		{
			_curtainAnimator.SetTrigger("Close");
		}
		if (left != null)
		{
			// Both panels slide their local z to -1.5 over 0.24 s. SetUpdate(true) keeps the tween
			// running while Time.timeScale is zero.
			leftTweener = DOTween.To(() => left.localPosition.z, delegate(float v)
			{
				left.localPosition = new Vector3(left.localPosition.x, left.localPosition.y, v);
			}, -1.5f, 0.24f)
				.SetUpdate(true)
				.SetEase(Ease.InSine)
				.OnComplete(delegate
				{
					leftTweener = null;
				});
		}
		if (right != null)
		{
			rightTweener = DOTween.To(() => right.localPosition.z, delegate(float v)
			{
				right.localPosition = new Vector3(right.localPosition.x, right.localPosition.y, v);
			}, -1.5f, 0.24f)
				.SetUpdate(true)
				.SetEase(Ease.InSine)
				.OnComplete(delegate
				{
					rightTweener = null;
				});
		}
	}

	private void OnExit()
	{
		if (_curtainAnimator != null)
		{
			_curtainAnimator.SetTrigger("Open");
		}
		if (left != null)
		{
			// Opening returns z to 0 over a shorter 0.14 s with the mirrored ease.
			leftTweener = DOTween.To(() => left.localPosition.z, delegate(float v)
			{
				left.localPosition = new Vector3(left.localPosition.x, left.localPosition.y, v);
			}, 0f, 0.14f)
				.SetUpdate(true)
				.SetEase(Ease.OutSine)
				.OnComplete(delegate
				{
					leftTweener = null;
				});
		}
		if (right != null)
		{
			rightTweener = DOTween.To(() => right.localPosition.z, delegate(float v)
			{
				right.localPosition = new Vector3(right.localPosition.x, right.localPosition.y, v);
			}, 0f, 0.14f)
				.SetUpdate(true)
				.SetEase(Ease.OutSine)
				.OnComplete(delegate
				{
					rightTweener = null;
				});
		}
	}

	[SerializeField]
	private Animator _curtainAnimator;

	private Transform target;

	public Transform Target { set => target = value; }

	public float distanceTrigger;

	private bool isEnter;

	[SerializeField]
	private Transform left;

	[SerializeField]
	private Transform right;

	private Tweener leftTweener;

	private Tweener rightTweener;
}
