/*
 * Holds shared constants: string keys for remote configuration values, the ADS_DEFINE_TOTAL count
 * and two ad-related enums. The string fields hold key names only, and their values are read
 * elsewhere. AdsController uses ADS_DEFINE_TOTAL to wrap its popup counter and switches on
 * enumAdsType to pick which ad to show.
 */
using Facebook.Unity;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using UnityEngine;

public static class FirebaseRemoteConstant
{
    /// <summary>
    /// These are static readonly rather than const, so they cannot appear in switch case labels or
    /// attribute arguments.
    /// </summary>
    public static readonly string GAME_VERSION = "Game_Version";

	//remote constant
    public static readonly string FIREBASE_CONTROL_BALANCE          = "Firebase_control_balance";
    /// <summary>
    /// The quoted text is the key that is looked up. Renaming a field changes nothing at runtime,
    /// but editing the string changes which value it matches.
    /// </summary>
    public static readonly string CONTROL_BALANCE_PLAY_1ST          = "Control_balance_play_1st";
    public static readonly string CONTROL_BALANCE_PLAY_2ND          = "Control_balance_play_2nd";
    public static readonly string CONTROL_BALANCE_PLAY_3RD          = "Control_balance_play_3rd";
    public static readonly string CONTROL_BALANCE_PLAY_4TH          = "Control_balance_play_4th";
    public static readonly string CONTROL_BALANCE_PLAY_5TH          = "Control_balance_play_5th";
    
    public static readonly string IAP_GOLD_PACK_1                  = "IAP_gold_pack_1";
    public static readonly string IAP_GOLD_PACK_2                  = "IAP_gold_pack_2";
    public static readonly string IAP_GOLD_PACK_3                  = "IAP_gold_pack_3";
    public static readonly string IAP_GOLD_PACK_4                  = "IAP_gold_pack_4";

    public static readonly string IAP_SUN_PACK_1                   = "IAP_sun_pack_1";
    public static readonly string IAP_SUN_PACK_2                   = "IAP_sun_pack_2";
    public static readonly string IAP_SUN_PACK_3                   = "IAP_sun_pack_3";
    public static readonly string IAP_SUN_PACK_4                   = "IAP_sun_pack_4";

    public static readonly string ADS_OPEN_BOX_SUN_PRICE           = "Ads_open_box_sun_price";
    public static readonly string ADS_OPEN_BOX_COOLDOWN_TIME       = "Ads_open_box_cooldown_time";
    public static readonly string ADS_OPEN_MENU_TIME               = "Ads_open_menu_time";

    public static readonly string ROOM_TEST_PATH                   = "Room_Test_Path";
    public static readonly string ROOM_REAL_PATH                   = "Room_Real_Path";

    public static readonly string ROOF_URL                         = "Roof_URL";

    public static readonly string SUN_TO_MINUTES                   = "Sun_to_minutes";

    public static readonly string MATCH_SECONDS                    = "Match_Seconds";
    public static readonly string MATCH_JOIN_SECONDS               = "Match_Join_Seconds";
    public static readonly string MATCH_REFRESH_SECONDS            = "Match_Refresh_Seconds";
    public static readonly string ONLINEMODE_ACTIVE                = "OnlineMode_Active";

    public static readonly string LEVELAI_MAX                      = "LevelAI_Max";
    public static readonly string LEVELAI_MIN                      = "LevelAI_Min";
    public static readonly string LEVELAI_COUNT                    = "LevelAI_Count";

    public static readonly string OPTIMIZE_LIMITFOOD               = "Optimize_LimitFood";
    public static readonly string OPTIMIZE_LIMITBOT                = "Optimize_LimitBot";

    public static readonly string TIMESYNPOT_SERVER                = "TimeSynpot_Server";

    public static readonly string CC_ROOM_LIMIT                    = "CC_ROOM_LIMIT";
    public static readonly string TIME_LIMIT_JOIN_ROOM             = "TIME_LIMIT_JOIN_ROOM";
    

    /// <summary>
    /// The quoted key differs from the field name here, as it does for ADS_RATE, and only the
    /// quoted text is used as the key.
    /// </summary>
    public static readonly string OPTIMIZE_EFFECT                  = "Optimate_Effect";

    public static readonly string RATING_TOP_COUNT                 = "Rating_Top_Count";
    public static readonly string LIMMIT_TOP                       = "Limmit_Top"; 

    public static readonly string ENABLE_ADS                       = "Enable_Ads";

    public static readonly string ADS_RATE                         = "Ads_Rule";
    public static readonly string SHOW_VIDEO_RATE                  = "Show_video_rate";
    public static readonly string SHOW_ADS_SECOND                  = "Show_Ads_second";
    public static readonly string NEW_ADS_ENABLE                   = "NewAdsEnable";
    /// <summary>
    /// A plain number, not a key. AdsController resets numShowAdsPopUp to 0 on reaching it, so the
    /// counter stays within 0 to 4.
    /// </summary>
    public static readonly int ADS_DEFINE_TOTAL = 5;
    /// <summary>
    /// Each array has five entries, as many as ADS_DEFINE_TOTAL, so any index from 0 to
    /// ADS_DEFINE_TOTAL minus 1 falls inside both. readonly fixes only the array reference, and its
    /// elements can still be overwritten.
    /// </summary>
    public static readonly string[] ADS_FLATFORM = new string[]
    {
        "AdsFlatform1",
        "AdsFlatform2",
        "AdsFlatform3",
        "AdsFlatform4",
        "AdsFlatform5",
    };
    public static readonly string[] ADS_TYPE = new string[]
    {
        "AdsType1",
        "AdsType2",
        "AdsType3",
        "AdsType4",
        "AdsType5",
    };

    public static readonly string DESIGN_FREEGIFT_COUNT_PLAY        = "Freegift_PlayCountToAppear";
    public static readonly string DESIGN_FREEGIFT_COUNT_VIEW        = "Freegift_OpenCount";
    public static readonly string DESIGN_FREEGIFT_NUM_COIN          = "Freegift_Coins";
    public static readonly string DESIGN_FREEGIFT_TIME_RESPAW       = "Freegift_RespawnSeconds";
    public static readonly string DESIGN_FREEGIFT_MAX_ONDAY         = "Freegift_MaxOnDay";

    /// <summary>
    /// Implicit values 0, 1 and 2 in declaration order. ShowAds switches on them: a video request
    /// falls back to an interstitial when no video is loaded, and any other value shows nothing.
    /// </summary>
    public enum enumAdsType
    {
        ADS_TYPE_INTERSTITIAL,
        ADS_TYPE_VIDEO,
        ADS_TYPE_REWARD,
    }
    /// <summary>
    /// Implicit values 0 and 1 by declaration order. Inserting a member ahead of another shifts the
    /// numbers after it, which matters wherever the numbers are stored or compared.
    /// </summary>
    public enum enumAdsFlatform
    {
        ADS_FLATFORM_UNITY,
        ADS_FLATFORM_TAPDAQ,
    }
}
