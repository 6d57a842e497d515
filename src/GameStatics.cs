using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene-wide game assets, set from the scene object when it wakes and read through the statics.
/// </summary>
public class GameStatics : MonoBehaviour
{
    [SerializeField] private List<GameObject> createObjectFX;
    [SerializeField] private NigiriColor nigiriColor;
    [SerializeField] private Transform inGameCanvas;

    /// <summary>
    /// The effect prefabs that PhaseItem.CreateEffect makes by name.
    /// </summary>
    public static List<GameObject> CreateObjectFX { get; private set; }
    public static NigiriColor NigiriColor { get; private set; }
    public static Transform InGameCanvas { get; private set; }

    private void Awake()
    {
        CreateObjectFX = createObjectFX;
        NigiriColor = nigiriColor;
        InGameCanvas = inGameCanvas;
    }
}
