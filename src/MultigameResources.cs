/*
 * Holds compile-time settings for the game: scene asset paths, analytics, ad network, store,
 * leaderboard, multiplayer and social identifiers, plus in-app product IDs. Every member is
 * static, so callers read values as MultigameResources.NAME without an instance, as BillingButton
 * does with the mini pack ID. Suffixes such as GOOGLEPLAY, AMAZON, IOS and WP8 name the target
 * store or platform, and GAME_0 or EXTREME tie a value to this one game.
 */
using UnityEngine;

public class MultigameResources : MonoBehaviour {

    /// <summary>
    /// Each path points to a scene asset relative to the project root, and the numeric prefix
    /// orders the scenes from start through store.
    /// </summary>
    public const string SCENE_0START = "Assets/Scenes/0Start.unity";
    public const string SCENE_1MENU = "Assets/Scenes/1Menu.unity";
    public const string SCENE_2GAME = "Assets/Scenes/2Game.unity";
    public const string SCENE_3WORKSHOP = "Assets/Scenes/3Workshop.unity";
    public const string SCENE_4STORE = "Assets/Scenes/4Store.unity";

    public const string ANALYTICS_TRACKING_CODE_EXTREME = "YOUR_ANALYTICS_TRACKING_CODE";

    public const string EXTREME_CAR_GAME_ID = "Extreme Car Driving Simulator";

    public const string EXTREME_CAR_ADMOB_BANNER_GOOGLEPLAY_ID = "YOUR_ADMOB_BANNER_GOOGLEPLAY_ID";
    public const string EXTREME_CAR_ADMOB_INTERSTITIAL_GOOGLEPLAY_ID = "YOUR_ADMOB_INTERSTITIAL_GOOGLEPLAY_ID";

    public const string EXTREME_CAR_AMAZON_APP_KEY = "YOUR_AMAZON_APP_KEY";
    public const string EXTREME_CAR_ADMOB_BANNER_AMAZON_ID = "YOUR_ADMOB_BANNER_AMAZON_ID";
    public const string EXTREME_CAR_ADMOB_INTERSTITIAL_AMAZON_ID = "YOUR_ADMOB_INTERSTITIAL_AMAZON_ID";
    public const string EXTREME_CAR_ADCOLONY_AMAZON_APP_ID = "YOUR_ADCOLONY_AMAZON_APP_ID";
    public const string EXTREME_CAR_ADCOLONY_AMAZON_ZONE_ID = "YOUR_ADCOLONY_AMAZON_ZONE_ID";
    public const string EXTREME_CAR_ADCOLONY_AMAZON_ZONE_REWARDS_ID = "YOUR_ADCOLONY_AMAZON_ZONE_REWARDS_ID";
    public const string EXTREME_CAR_UNITY_ADS_AMAZON_ID = "";
    public const string EXTREME_CAR_UNITY_ADS_AMAZON_VIDEO_REWARDS_ZONE = "";
    public const string EXTREME_CAR_VUNGLE_AMAZON_ID = "YOUR_VUNGLE_AMAZON_ID";

    public const string EXTREME_CAR_ADMOB_BANNER_IOS_ID = "YOUR_ADMOB_BANNER_IOS_ID";
    public const string EXTREME_CAR_ADMOB_INTERSTITIAL_IOS_ID = "YOUR_ADMOB_INTERSTITIAL_IOS_ID";

    public const string EXTREME_CAR_ADMOB_BANNER_WP8_ID = "";
    public const string EXTREME_CAR_ADMOB_INTERSTITIAL_WP8_ID = "YOUR_ADMOB_INTERSTITIAL_WP8_ID";

    public const string EXTREME_CAR_AD_UNIT_ID = "YOUR_AD_UNIT_ID";

    public const string EXTREME_CAR_APPLICATION_ID = "YOUR_APPLICATION_ID";

    /// <summary>
    /// This is a static field rather than a const because a C# const cannot hold an array. Since it
    /// is not readonly, any code can replace it or change its elements at runtime.
    /// </summary>
    public static int[] EXTREME_FALLBACK_CONFIG_MOREGAMES_2 = { 3, 4, 0 };
    public const int EXTREME_FALLBACK_CONFIG_MOREGAMES_1 = 0;

    public const int TOTAL_PACKS_GAME_EXTREME = 4;

    /// <summary>
    /// One identifier per store under the RATE_ prefix; the Google Play and Amazon entries hold the
    /// same value as BUNDLE_IDENTIFIER_GAME_0.
    /// </summary>
    public const string RATE_IOS_ID_GAME_0 = "959498315";
    public const string RATE_GOOGLE_PLAY_ID_GAME_0 = "com.aim.racing";
    public const string RATE_AMAZON_ID_GAME_0 = "com.aim.racing";
    public const string RATE_WINDOWS_PHONE_ID_GAME_0 = "f4b49470-8c5f-4ab1-9efe-3813d26ced73_bq1zzqp093dhe";

    public const string PRODUCT_NAME_GAME_EXTREME = "Extreme Car Driving Simulator";
    public const string BUNDLE_IDENTIFIER_GAME_0 = "com.aim.racing";
    public const string PHOTON_APPID_ANDROID_GAME_0 = "TODO";
    public const string PHOTON_APPID_IOS_GAME_0 = "TODO";
    /// <summary>
    /// The sprite name and the numeric ID share the CAR_DAILY_REWARDS prefix, so keep them in step
    /// if either one changes.
    /// </summary>
    public const string CAR_DAILY_REWARDS_SPRITE_NAME_GAME_0 = "Coche37Icon";
    public const int CAR_DAILY_REWARDS_ID_GAME_0 = 25;

    /// <summary>
    /// Product IDs must match those registered in the store and the billing setup.
    /// </summary>
    public const string REMOVE_ADS_PURCHASE_ID_GAME_0 = "com.aim.racing.removeads";

    /// <summary>
    /// This is a separate product from the plain remove-ads ID, so the store must register both.
    /// </summary>
    public const string REMOVE_ADS_OFFER_PURCHASE_ID_GAME_0 = "com.aim.racing.removeadsoffer";

    public const string STARTER_PACK_OFFER_ID_GAME_0 = "com.aim.racing.starterpack";
    /// <summary>
    /// BillingButton compares the resolved product ID with this value to lock its button for 45
    /// seconds after a click, so renaming it changes that behavior too.
    /// </summary>
    public const string MINI_PACK_ID_GAME_0 = "com.aim.racing.minipack";
    public const string SMALL_PACK_ID_GAME_0 = "com.aim.racing.smallpack";
    public const string MEDIUM_PACK_ID_GAME_0 = "com.aim.racing.mediumpack";
    public const string BIG_PACK_ID_GAME_0 = "com.aim.racing.bigpack";
    public const string MEGA_PACK_ID_GAME_0 = "com.aim.racing.megapack";
    /// <summary>
    /// The constant name says exclusive while the ID says supermegapack; code refers to the
    /// constant name, and the store matches the string.
    /// </summary>
    public const string EXCLUSIVE_PACK_ID_GAME_0 = "com.aim.racing.supermegapack";

    /// <summary>
    /// There are twelve Google leaderboard IDs: four each for the trial, radar and crashable
    /// groups, numbered 1 to 4.
    /// </summary>
    public const string EXTREME_CAR_LEADERBOARDID_GOOGLE_TRIAL_1 = "YOUR_GOOGLE_LEADERBOARD_TRIAL_1";
    public const string EXTREME_CAR_LEADERBOARDID_GOOGLE_TRIAL_2 = "YOUR_GOOGLE_LEADERBOARD_TRIAL_2";
    public const string EXTREME_CAR_LEADERBOARDID_GOOGLE_TRIAL_3 = "YOUR_GOOGLE_LEADERBOARD_TRIAL_3";
    public const string EXTREME_CAR_LEADERBOARDID_GOOGLE_TRIAL_4 = "YOUR_GOOGLE_LEADERBOARD_TRIAL_4";
    public const string EXTREME_CAR_LEADERBOARDID_GOOGLE_RADAR_1 = "YOUR_GOOGLE_LEADERBOARD_RADAR_1";
    public const string EXTREME_CAR_LEADERBOARDID_GOOGLE_RADAR_2 = "YOUR_GOOGLE_LEADERBOARD_RADAR_2";
    public const string EXTREME_CAR_LEADERBOARDID_GOOGLE_RADAR_3 = "YOUR_GOOGLE_LEADERBOARD_RADAR_3";
    public const string EXTREME_CAR_LEADERBOARDID_GOOGLE_RADAR_4 = "YOUR_GOOGLE_LEADERBOARD_RADAR_4";
    public const string EXTREME_CAR_LEADERBOARDID_GOOGLE_CRASHABLE_1 = "YOUR_GOOGLE_LEADERBOARD_CRASHABLE_1";
    public const string EXTREME_CAR_LEADERBOARDID_GOOGLE_CRASHABLE_2 = "YOUR_GOOGLE_LEADERBOARD_CRASHABLE_2";
    public const string EXTREME_CAR_LEADERBOARDID_GOOGLE_CRASHABLE_3 = "YOUR_GOOGLE_LEADERBOARD_CRASHABLE_3";
    public const string EXTREME_CAR_LEADERBOARDID_GOOGLE_CRASHABLE_4 = "YOUR_GOOGLE_LEADERBOARD_CRASHABLE_4";

    /// <summary>
    /// The iOS IDs mirror the Google set one for one, but the crashable group uses destruction in
    /// its strings.
    /// </summary>
    public const string EXTREME_CAR_LEADERBOARDID_IOS_TRIAL_1 = "com.aim.racing.leaderboard_01";
    public const string EXTREME_CAR_LEADERBOARDID_IOS_TRIAL_2 = "com.aim.racing.leaderboard_02";
    public const string EXTREME_CAR_LEADERBOARDID_IOS_TRIAL_3 = "com.aim.racing.leaderboard_03";
    public const string EXTREME_CAR_LEADERBOARDID_IOS_TRIAL_4 = "com.aim.racing.leaderboard_04";
    public const string EXTREME_CAR_LEADERBOARDID_IOS_RADAR_1 = "com.aim.racing.radar_01";
    public const string EXTREME_CAR_LEADERBOARDID_IOS_RADAR_2 = "com.aim.racing.radar_02";
    public const string EXTREME_CAR_LEADERBOARDID_IOS_RADAR_3 = "com.aim.racing.radar_03";
    public const string EXTREME_CAR_LEADERBOARDID_IOS_RADAR_4 = "com.aim.racing.radar_04";
    public const string EXTREME_CAR_LEADERBOARDID_IOS_CRASHABLE_1 = "com.aim.racing.destruction_01";
    public const string EXTREME_CAR_LEADERBOARDID_IOS_CRASHABLE_2 = "com.aim.racing.destruction_02";
    public const string EXTREME_CAR_LEADERBOARDID_IOS_CRASHABLE_3 = "com.aim.racing.destruction_03";
    public const string EXTREME_CAR_LEADERBOARDID_IOS_CRASHABLE_4 = "com.aim.racing.destruction_04";

    /// <summary>
    /// Unlike the ad IDs, this carries no platform suffix.
    /// </summary>
    public const string EXTREME_CAR_FACEBOOK_ID = "YOUR_FACEBOOK_APP_ID";
}
