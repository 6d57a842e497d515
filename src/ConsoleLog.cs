using UnityEngine;

/// <summary>
/// The screens' log of the errors they catch and go on from.
/// </summary>
public static class ConsoleLog
{
    public static void Print(string message)
    {
        Debug.LogWarning(message);
    }
}
