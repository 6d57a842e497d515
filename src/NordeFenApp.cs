/// <summary>
/// Starts the app's services without needing a scene object: Unity calls init after the first scene
/// loads, which creates the NordeFenBridje singleton and runs a coroutine on it. That coroutine
/// works in order through the internet check, then remote config, then notification setup when
/// notificationsEnabled is set, and each step finishes before the next starts. The string constants
/// name ad and soft-money placements.
/// </summary>
public class NordeFenApp : UnityEngine.MonoBehaviour
{
	public const string APP_NAME_CHINA_IOS = "<APP_NAME_CHINA_IOS or empty>";
	public const string APP_BUNDLE_CHINA_IOS = "<APP_BUNDLE_CHINA_IOS or empty>";
	public const string APP_NAME_IOS = "Sushi Roll 3D";
	public const string APP_BUNDLE_IOS = "com.sushirolls.app";
	public const string APP_KEY_IOS = "<APP_KEY_IOS>";
	public const string APP_SECRET_IOS = "<APP_SECRET_IOS>";
	public const string APP_KEY_ANDROID = "<APP_KEY_ANDROID>";
	public const string APP_SECRET_ANDROID = "<APP_SECRET_ANDROID>";
	public const string PROMO_KEY_IOS = "";
	/// <summary>
	/// Being const, these flags are compiled into the code that reads them, so changing one needs a
	/// rebuild of all such code.
	/// </summary>
	public const bool purchasesEnabled = false;
	public const bool notificationsEnabled = true;
	/// <summary>
	/// Interstitial and rewarded ad placement identifiers, each a lower-case snake_case string.
	/// </summary>
	public const string AD_INTERSTITIAL_LEVEL_COMPLETED = "ad_interstitial_level_completed";
	public const string AD_INTERSTITAL_LEVEL_FAILED = "ad_interstitial_level_failed";
	public const string AD_REWARDED_VIP_CUSTOMER = "ad_rewarded_vip_customer";
	public const string AD_REWARDED_ITEM_PLATE = "ad_rewarded_item_plate";
	public const string AD_REWARDED_MONEY_3X = "ad_rewarded_money_3x";
	public const string AD_REWARDED_MONEY_5X = "ad_rewarded_money_5x";
	public const string AD_REWARDED_BOUNS_MONEY_3X = "ad_rewarded_bonus_money_3x";
	public const string AD_REWARDED_ITEM_RUBBING_FOOD = "ad_rewarded_item_rubbing_food";
	public const string AD_REWARDED_ITEM_DECORATIONS = "ad_rewarded_item_decorations";
	public const string AD_REWARDED_ROOM_ITEM = "ad_rewarded_room_item";
	public const string AD_REWARDED_PRESENT = "ad_rewarded_present";
	public const string AD_REWARDED_IDLE_GAME_OFFLINE_INCOME_3X = "ad_rewarded_idle_game_offline_income_3x";
	public const string AD_REWARDED_NEW_MECHANIC = "ad_rewarded_new_mechanic";
	public const string AD_REWARDED_TEABANK = "ad_rewarded_teabank";
	public const string AD_REWARDED_TEABANK_X3 = "ad_rewarded_teabank_x3";
	/// <summary>
	/// Soft-money place identifiers, each value prefixed soft_money_place_.
	/// </summary>
	public const string SOFT_MONEY_PLACE_IDLE_GAME_COLLECT = "soft_money_place_idle_game_collect";
	public const string SOFT_MONEY_PLACE_IDLE_GAME_CUSTOMER = "soft_money_place_idle_game_customer";
	public const string SOFT_MONEY_PLACE_LEVEL_COMPLETE = "soft_money_place_level_complete";
	public const string SOFT_MONEY_PLACE_LEVEL_AD_REWARD_COMPLETE = "soft_money_place_level_ad_reward_complete";
	public const string SOFT_MONEY_PLACE_IDLE_GAME_ITEM_UPGRADE = "soft_money_place_idle_game_item_upgrade";
	public const string SOFT_MONEY_PLACE_IDLE_GAME_AD_OFFLINE_COLLECT = "soft_money_place_idle_game_ad_offline_collect";
	public const string SOFT_MONEY_PLACE_IDLE_GAME_OFFLINE_COLLECT = "soft_money_place_idle_game_offline_collect";

	[UnityEngine.RuntimeInitializeOnLoadMethod]
	private static void init()
	{
		// Initialize must run first, because the next line reaches the bridge through Instance to
		// host the coroutine.
		ObtaTor.NordeFenBridje.Initialize();
		ObtaTor.NordeFenBridje.Instance.StartCoroutine(initRoutine());
	}

	private static System.Collections.IEnumerator initRoutine()
	{
		// Yielding each nested routine makes this one wait until that routine finishes, so remote
		// config loads only after the connection check completes.
		yield return ObtaTor.InternetReachabilityService.CheckInternetConnection();
		yield return ObtaTor.RemoteConfigManager.initRoutine();
		if (notificationsEnabled)
		{
			yield return ObtaTor.NotificationManager.initRoutine();
		}
	}
}
