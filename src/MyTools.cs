using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the game's delayed actions.
/// </summary>
public class MyTools : MonoBehaviour
{
    private static MyTools runner;

    /// <summary>
    /// Runs the action after the given number of frames.
    /// </summary>
    public static void MyCoroutine(int frames, Action action)
    {
        if (runner == null)
            runner = new GameObject(nameof(MyTools)).AddComponent<MyTools>();
        runner.StartCoroutine(WaitFrames(frames, action));
    }

    private static IEnumerator WaitFrames(int frames, Action action)
    {
        for (int i = 0; i < frames; i++)
            yield return null;
        action();
    }
}
