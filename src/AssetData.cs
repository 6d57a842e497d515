using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's shared assets: the plate colours of each food.
/// </summary>
public class AssetData : ScriptableObject
{
    [SerializeField] private List<PlateColors> plateColors = new List<PlateColors>();

    /// <summary>
    /// The colours of the food's plate; false (and no colours) when the food has none.
    /// </summary>
    public bool GetPlateColors(GameObject food, out PlateColors colors)
    {
        colors = plateColors.Find(c => c.food == food);
        return colors != null;
    }
}
