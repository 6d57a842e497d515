using UnityEngine;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The fish slicing's rig (its phase off until a level's slicing runs it), and the fish
    /// serving's plate with the sauce's pieces.
    /// </summary>
    private static void PartFishSlicing()
    {
        FishSliceParts.Phase().enabled = false;
        Object.Instantiate(ServingParts.FishServing(2));
    }
}
