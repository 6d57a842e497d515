using UnityEngine;

/// <summary>
/// The game's ads: no ad network is built in, so an interstitial asked for is not shown.
/// </summary>
public class MaxCfg
{
    public static MaxCfg INSTANCE { get; } = new MaxCfg();

    public void ShowIntersititalInternal(string placement, bool isForced, bool isRewarded)
    {
        Debug.Log($"interstitial {placement}: not shown");
    }
}
