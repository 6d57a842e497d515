using UnityEngine;

/// <summary>
/// Keeps the view the game shows now.
/// </summary>
public class ViewManager
{
    public MonoBehaviour View { get; set; }
}
