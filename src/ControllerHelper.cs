using UnityEngine;

/// <summary>
/// Reaches the UI parts the level's end works with: the progress UI.
/// </summary>
public class ControllerHelper : Singleton<ControllerHelper>
{
    [SerializeField] private ProgressUI progressUI;

    public ProgressUI ProgressUI => progressUI;
}
