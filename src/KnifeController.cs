using UnityEngine;

/// <summary>
/// The player's knife over the roll: cancelling the cut stops the slicing.
/// </summary>
public class KnifeController : MonoBehaviour
{
    public void CutRolleCancel()
    {
        Level.CanSlice = false;
        StopAllCoroutines();
    }
}
