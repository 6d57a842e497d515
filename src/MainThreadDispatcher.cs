using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for objects that may be gone or inactive by the time they run.
/// </summary>
public class MainThreadDispatcher : MonoBehaviour
{
    public static MainThreadDispatcher instance;

    private void Awake()
    {
        instance = this;
    }

    public void RunCoroutine(IEnumerator routine)
    {
        StartCoroutine(routine);
    }
}
