/// <summary>
/// Holds string keys for screens and first-run steps, from loading through level 0, interstitial
/// and rewarded ads, and gifts. They are public static fields on a serializable class that has no
/// instance members.
/// </summary>
[System.Serializable]
public class NordeFenTutorial
{
	/// <summary>
	/// These fields are static but neither const nor readonly, so code anywhere can reassign them
	/// at run time.
	/// </summary>
	public static string LOAD_SCREEN = "load_screen";
	public static string START_SCREEN = "start_screen";
	public static string END_SCREEN = "end_screen";
	public static string GIFT_SCREEN = "gift_screen";
	public static string ROAD_MAP_SCREEN = "road_map_screen";
	/// <summary>
	/// Begin and end values come in matching pairs here, and again for interstitial ads, rewarded
	/// ads and gift opening.
	/// </summary>
	public static string BEGIN_LOAD_GAME = "begin_load_game";
	public static string END_LOAD_GAME = "end_load_game";
	public static string TAP_ON_START_LEVEL_0 = "tap_on_start_level_0";
	public static string LAUNCH_LEVEL_0 = "launch_level_0";
	public static string TUTORIAL_ROLL_0 = "tutorial_roll_0";
	public static string LAUNCH_ROLL_SLICE_STAGE_0 = "launch_roll_slice_stage_0";
	public static string LAUNCH_ROLL_RATE_STAGE_0 = "launch_roll_rate_stage_0";
	public static string TUTORIAL_SMILE_0 = "tutorial_smile_0";
	public static string TAP_SMILE_0 = "tap_smile_0";
	public static string TAP_CLAIM_0 = "tap_claim_0";
	public static string TAP_LOSE_IT_0 = "tap_lose_it_0";
	public static string BEGIN_AD_INTERSTIAL_0 = "begin_ad_interstital_0";
	public static string END_AD_INTERSTIAL_0 = "end_ad_interstital_0";
	public static string BEGIN_AD_REWARD_0 = "begin_ad_reward_0";
	public static string END_AD_REWARD_0 = "end_ad_reward_0";
	/// <summary>
	/// The gift values run in sequence from showing, through the begin and end of opening, to
	/// collecting.
	/// </summary>
	public static string SHOW_GIFT_0 = "show_gift_0";
	public static string BEGIN_OPEN_GIFT_0 = "begin_open_gift_0";
	public static string END_OPEN_GIFT_0 = "end_open_gift_0";
	public static string COLLECT_GIFT_0 = "collect_gift_0";
}
