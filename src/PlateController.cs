using UnityEngine;

/// <summary>
/// Holds the served dishes as its children, the last one on top.
/// </summary>
public class PlateController : Singleton<PlateController>
{
    public PlateDish GetLastDish()
    {
        PlateDish[] dishes = GetComponentsInChildren<PlateDish>();
        return dishes[dishes.Length - 1];
    }
}
