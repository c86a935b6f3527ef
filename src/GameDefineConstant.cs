/*
 * Holds the store links, shared enums and inspector switches that turn game features and ad
 * providers on or off. Each switch is an enumFeatureType, where 0 means enabled and 1 disabled, so
 * a switch never set in the inspector counts as enabled. Awake keeps the first instance across
 * scene loads and destroys later copies, so Instance refers to a single object.
 */
using UnityEngine;

public class GameDefineConstant : MonoBehaviour
{
    /// <summary>
    /// Store links, static readonly, so they are fixed once the class loads.
    /// </summary>
    public static readonly string GameGoogleStore = "market://details?id=com.example.games.beetle.io";
    public static readonly string GameiOsStore = "https://itunes.apple.com/app/idYOUR_APP_ID?mt=8";

    /// <summary>
    /// The values are set explicitly, so reordering the members does not change their numbers.
    /// </summary>
    public enum enumDeviceScenceType
    {
        DEVICE_TYPE_NORMAL = 0,
        DEVICE_TYPE_NOTE8 = 1,
        DEVICE_TYPE_IPHONEX = 2
    };
    


    public enum enumFeatureType
    {
        FEATURE_TYPE_ENABLE = 0,
        FEATURE_TYPE_DISABLE = 1

    };
    
    

    /// <summary>
    /// Two names share the value 0, so a switch over this type can use only one of them as a case
    /// label.
    /// </summary>
    public enum enumAdsRewardType
    {
        ADS_REWARD_TYPE_FREEGIFT = 0,
        ADS_REWARD_TYPE_UNLOCK_CHEST = 1,
        // The free gift box on the menu (StartGameManager.FreeGiftActive), under the name
        // AdsController uses; the same index as ADS_REWARD_TYPE_FREEGIFT.
        ADS_FREE_TIME_REWARD_BOX = ADS_REWARD_TYPE_FREEGIFT

    };

    public static GameDefineConstant Instance;

    [Header("PanelTree")]
    [Tooltip("Breed Bug")]
    public enumFeatureType bugBreed;

    [Header("UIUpLevel")]
    [Tooltip("Remove Level Up")]
    public enumFeatureType blockUpLevel;
    
    [Header("StartGameManager")]
    [Tooltip("Remove debug lines.")]
    public enumFeatureType blockDebug;

    [Header("User Level")]
    [Tooltip("define user level enable or disable")]
    public enumFeatureType userLevel;

    [Header("Chest endGame")]
    [Tooltip("define chest end game enable or disable")]
    public enumFeatureType chestEndGame;

    [Header("Main Scence")]
    [Tooltip("define main scence with tree enable or disable")]
    public enumFeatureType mainScenceWithTree;

    [Header("Partical BG")]
    [Tooltip("define show partical enable or disable")]
    public enumFeatureType particalBg;

    [Header("Food DestroyEff")]
    [Tooltip("define drop effect food destroy enable or disable")]
    public enumFeatureType foodDestroyEff;

    [Header("Current Cost")]
    [Tooltip("define use current cost is Sun  enable or disable")]
    public enumFeatureType currentCostIsSun;

    [Header("Ads Tapdaq")]
    [Tooltip("define use tapdaq  enable or disable")]
    public enumFeatureType tapdaqUsed;
    public enumFeatureType tapdaqTestAds;

    [Header("Ads Unity")]
    [Tooltip("define use Unity  enable or disable")]
    public enumFeatureType unityUsed;

    [Header("Ads Admob")]
    [Tooltip("define use Admob  enable or disable")]
    public enumFeatureType admobUsed;

    private void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
}
