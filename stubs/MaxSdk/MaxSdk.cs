// Stand-in for AppLovin MAX's ads: shows nothing; a shown rewarded ad reports its reward and then its closing, as if watched to the end, unless the outside has set it to close early; an interstitial is not shown.
using System;
using UnityEngine;

public static class MaxSdk
{
    /// <summary>Stand-in only: the ads shown from now on are closed before their end, with no reward.</summary>
    public static bool ClosesEarly;

    static MaxSdk() { Engine.ResetAll += () => ClosesEarly = false; }

    public static void ShowInterstitial(string adUnitIdentifier, string placement = null) { }

    public static void ShowRewardedAd(string adUnitIdentifier, string placement = null, string customData = null)
    {
        if (!ClosesEarly) MaxSdkCallbacks.Rewarded.Raise(MaxSdkCallbacks.Rewarded.OnAdReceivedRewardEvent, adUnitIdentifier);
        MaxSdkCallbacks.Rewarded.Raise(MaxSdkCallbacks.Rewarded.OnAdHiddenEvent, adUnitIdentifier);
    }
}

public static class MaxSdkCallbacks
{
    public static class Rewarded
    {
        public static Action<string> OnAdReceivedRewardEvent;
        public static Action<string> OnAdHiddenEvent;

        internal static void Raise(Action<string> callback, string adUnitIdentifier) => callback?.Invoke(adUnitIdentifier);
    }
}
