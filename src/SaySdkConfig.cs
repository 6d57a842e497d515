/*
 * Plain data holders for SDK app keys and ad unit ids, game config values and promo response
 * lines; only the last two classes are marked Serializable.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

public class NordeFenConfig
{
	public string appKey;
	public string bannerAdUnitId;
	public string interstitialAdUnitId;
	public string rewardedAdUnitId;
	public string tenjinApiKey;
	
	public NordeFenLanguage overrideSystemLanguage;
	public int overrideAnalyticSegment;
}

[Serializable]
public class NordeFenGameConfig
{
	public int ABVerison;
	public int ads_reward_mechanic;
}

[Serializable]
internal class SayPromoResponse
{
	public SayPromoResponseLine[] lines;
}
