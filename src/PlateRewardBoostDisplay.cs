/*
 * Offers a scale-down with an optional completion callback, a scale-up, and an update from a boost
 * influence for one TextMeshPro field.
 */
using System;
using TMPro;
using UnityEngine;

public class PlateRewardBoostDisplay : MonoBehaviour
{
	public void ScaleDown(Action onComplete = null)
	{
	}

	public void ScaleUp()
	{
	}

	public void UpdateDisplay(float boostInfluence)
	{
	}

	[SerializeField]
	private TextMeshPro _textField;
}
