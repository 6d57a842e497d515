using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The customer's face: one expression object shown at a time.
/// </summary>
public class FaceController : MonoBehaviour
{
    public enum FaceState
    {
        happy,
        sad
    }

    [SerializeField] private List<GameObject> expressions = new List<GameObject>();

    public FaceState Expression { get; private set; }

    public void SetExpression(FaceState state)
    {
        Expression = state;
        for (int i = 0; i < expressions.Count; i++)
        {
            expressions[i].SetActive(i == (int)state);
        }
    }
}
