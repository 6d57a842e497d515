using UnityEngine;

/// <summary>
/// The wok's cap: how far it is open, from 0 to 1 (below 0 before it is first set), and whether its
/// closing has begun.
/// </summary>
public class WokCapManager : MonoBehaviour
{
    public float Value { get; private set; } = -1f;

    public bool IsEventStarted { get; private set; }

    public void SetValue(float value)
    {
        Value = value;
    }

    public void StartEvent()
    {
        IsEventStarted = true;
    }
}
