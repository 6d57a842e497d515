using UnityEngine;

/// <summary>
/// The second camera that looks at the sprinkling.
/// </summary>
public class ExtraCamera : Singleton<ExtraCamera>
{
    public Camera Camera => GetComponent<Camera>();
}
