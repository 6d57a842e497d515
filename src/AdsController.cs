using System;

/// <summary>
/// The game's rewarded ads over AppLovin MAX: when a shown ad closes, its listeners learn whether it
/// was watched to the end.
/// </summary>
public class AdsController : Singleton<AdsController>
{
	private const string RewardedAdUnit = "rewarded";

	private const string InterstitialAdUnit = "interstitial";

	public static event Action<bool> OnRewardedClosed;

	private static Action<bool> onClosed;

	private static bool rewarded;

	static AdsController()
	{
		MaxSdkCallbacks.Rewarded.OnAdReceivedRewardEvent += adUnit => rewarded = true;
		MaxSdkCallbacks.Rewarded.OnAdHiddenEvent += adUnit =>
		{
			Action<bool> closed = onClosed;
			onClosed = null;
			OnRewardedClosed?.Invoke(rewarded);
			closed?.Invoke(rewarded);
		};
	}

	/// <summary>
	/// Told whether the ad that ShowReward or ShowLevelEndRewarded shows was watched to the end.
	/// </summary>
	public Action<bool> RewardedCallback { get; set; }

	public void ShowReward(string placement)
	{
		ShowRewardVideo(placement, "", RewardedCallback);
	}

	public void ShowLevelEndRewarded(string placement)
	{
		ShowReward(placement);
	}

	public void ShowInterstitial(string placement)
	{
		MaxSdk.ShowInterstitial(InterstitialAdUnit, placement);
	}

	public void ShowRewardVideo(string placement, string customData, Action<bool> onClosed)
	{
		rewarded = false;
		AdsController.onClosed = onClosed;
		MaxSdk.ShowRewardedAd(RewardedAdUnit, placement, customData);
	}
}
