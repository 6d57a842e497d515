using System;
using UnityEngine;

/// <summary>
/// The pour area: pressing enters it and releasing exits it.
/// </summary>
public class WaterCollision : MonoBehaviour
{
    public event Action OnEnter;
    public event Action OnExit;

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
            OnEnter?.Invoke();
        if (Input.GetMouseButtonUp(0))
            OnExit?.Invoke();
    }
}
