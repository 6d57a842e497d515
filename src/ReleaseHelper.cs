using UnityEngine;

/// <summary>
/// A hint on the road, shown until the level starts.
/// </summary>
public class ReleaseHelper : MonoBehaviour
{
    public static void SetActiveRoadHelper(bool active)
    {
        foreach (ReleaseHelper helper in FindObjectsOfType<ReleaseHelper>(true))
            helper.gameObject.SetActive(active);
    }
}
