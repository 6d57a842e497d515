/*
 * Turns a set of bones between the local rotation each had when saved and the local rotation of
 * its target transform. Prepare, run from Start or the inspector button, saves every bone's
 * current rotation. Update then blends every bone by the public normalize value each frame, which
 * UpdateIKValue sets from a percentage. The other Evualate methods blend by the value passed in,
 * and the next Update applies normalize over them.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

public class WokIK : MonoBehaviour
{
	[System.Serializable]
	public class WokContainer
	{
		public Quaternion orignRotation;
		public Transform bone;
		public Transform boneTarget;
		public Transform boneFirstTarget;
		private Quaternion dynamicOriginRotation;

		public void Prepare()
		{
			orignRotation = bone.localRotation;
		}

		public void Evualate(float normalize)
		{
			bone.localRotation = Quaternion.Lerp(orignRotation, boneTarget.localRotation, normalize);
		}

		public void EvualateToAdditionalTarget(float normalize)
		{
			bone.localRotation = boneTarget.localRotation;
			bone.localRotation = Quaternion.Lerp(orignRotation, boneFirstTarget.localRotation, normalize);
		}
	}

	public List<WokContainer> bones;

	[Range(0f, 1f)]
	public float normalize;

	public void EvualateBorder(float normalize)
	{
		foreach (WokContainer bone in bones)
			bone.Evualate(normalize);
	}

	public void EvualateCap(float normalize)
	{
		WokContainer[] wokContainers = bones.ToArray();
		for (int i = 0; i < wokContainers.Length; i++)
		{
			// Only the upper half of the range moves the bones, rescaled to 0..1: 0.75 gives (0.75
			// - 0.5) / 0.5 = 0.5, and anything below 0.5 leaves them as they are.
			if (normalize >= 0.5f)
				wokContainers[i].Evualate((normalize - 0.5f) / 0.5f);
		}
	}

	public void EvualateAdditionalTargets(float normalize)
	{
		foreach (WokContainer bone in bones)
			bone.EvualateToAdditionalTarget(normalize);
	}

	public void EvualateBorderSidesTargets(float normalize)
	{
		foreach (WokContainer bone in bones)
			bone.Evualate(normalize);
	}

	public void Evualate(float normalize)
	{
		foreach (WokContainer bone in bones)
			bone.Evualate(normalize);
	}

	[Button]
	public void Prepare()
	{
		foreach (WokContainer bone in bones)
			bone.Prepare();
	}

	/// <summary>
	/// Sets how far the bones turn, in percent of the way to their targets (clamped to 0..100).
	/// </summary>
	public void UpdateIKValue(float value)
	{
		normalize = Mathf.Clamp01(value / 100f);
	}

	private void Start()
	{
		Prepare();
	}

	private void Update()
	{
		Evualate(normalize);
	}
}
