using UnityEngine;

/// <summary>
/// The order's steps: a mark per step (the children), the first Value of them shown; MaxSteps is
/// how many the next launch shows.
/// </summary>
public class Steppers : MonoBehaviour
{
	public int? MaxSteps { get; set; }

	public int Value { get; private set; }

	public void Launch(int? steps)
	{
		Value = Mathf.Min(steps ?? 0, transform.childCount);
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActive(i < Value);
	}
}
