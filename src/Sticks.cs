/*
 * Holds two stick root transforms and an Animator, with state names and durations for a pickup and
 * a drop. It exposes pickup and drop coroutines, each taking a Roll, a BezierBase and a duration.
 */
using System.Collections;
using UnityEngine;

public class Sticks : MonoBehaviour
{
	[SerializeField]
	private Transform stickRootA;

	[SerializeField]
	private Transform stickRootB;

	[SerializeField]
	private Animator stickAnimator;

	[SerializeField]
	private string namePickup;

	[SerializeField]
	private float durationPickup;

	[SerializeField]
	private string nameDrop;

	[SerializeField]
	private float durationDrop;

	public Animator StickAnimator
	{
		get
		{
			return null;
		}
	}

	private void Awake()
	{
	}

	public void AnimateSticks(Transform fish)
	{
	}

	public IEnumerator DoPickup(Roll roll, BezierBase bezier, float duration)
	{
		return null;
	}

	public IEnumerator DoDrop(Roll roll, BezierBase bezier, float duration)
	{
		return null;
	}

	private IEnumerator AnimateStartCoroutine(Transform fish)
	{
		return null;
	}
}
