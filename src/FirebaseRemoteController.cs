/*
 * Sets up Firebase Remote Config for the game as a persistent singleton. Initialize registers an
 * in-code default for every key it knows, several of them copied from the saved game data, and
 * then starts a fetch; FetchComplete handles the result on the main thread. On a successful fetch,
 * the fetched values are activated, the ad and free-gift settings are copied into
 * SaveGameManager.SaveDataGame (saved once, only if something changed), the remote game version is
 * compared with the saved one, and the loading screen is dismissed. The remaining getters each
 * read one key on demand, and most of them wrap the read in try/catch with a hard-coded fallback.
 * Initialize has to run after the saved game data is loaded, because its defaults read from it.
 */
using Firebase.RemoteConfig;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Weldenex;
using UnityEngine;
using System.Globalization;

/// <summary>
/// Holds the fetch state flags and the string defaults that both Initialize and the getters use.
/// The getters read through FirebaseRemoteConfig, so before a fetch has been activated they return
/// the defaults registered in Initialize.
/// </summary>
public class FirebaseRemoteController : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake by the first instance to wake. Every other component reaches the config
    /// through it.
    /// </summary>
    public static FirebaseRemoteController Instance;
    /// <summary>
    /// Serves two purposes: it is registered as the default for ROOM_TEST_PATH, and the room path
    /// getters also return it when their read throws.
    /// </summary>
    private readonly string Room_DefaultTest = "DevTest/IOS_Global";
    private readonly string Room_DefaultReal = "Release/IOS_Global";
    private readonly string Roof_Url = "https://realtime-db.example/";

    /// <summary>
    /// Reset to false when each fetch starts and set to true only on the success path of
    /// FetchComplete. After a failed, throttled or pending fetch it stays false.
    /// </summary>
    public bool _isFetchDataDone = false;

    /// <summary>
    /// Keeps a single instance: the first one survives scene loads through DontDestroyOnLoad, and
    /// any later copy destroys its own GameObject.
    /// </summary>
    void Awake()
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
    /// <summary>
    /// Builds the default dictionary, hands it to SetDefaults, then starts the first fetch. The
    /// keys must all be distinct, because Dictionary.Add throws ArgumentException on a duplicate,
    /// and that exception would stop the method before SetDefaults runs.
    /// </summary>
    public void Initialize()
    {
        var defaults = new Dictionary<string, object>();
        // A fresh IAPItemList supplies the default pack values. Indexes 0 to 7 are read below, so
        // its list needs at least eight entries.
        IAPItemList itemList = new IAPItemList();

        // The version default comes from the build's own constant. With no remote value,
        // CheckVersion compares this number against the saved version code.
        defaults.Add(FirebaseRemoteConstant.GAME_VERSION, GameDataHelper.VERSION_CODE_VER1);

        defaults.Add(FirebaseRemoteConstant.FIREBASE_CONTROL_BALANCE, 0);
        defaults.Add(FirebaseRemoteConstant.CONTROL_BALANCE_PLAY_1ST, 100);
        defaults.Add(FirebaseRemoteConstant.CONTROL_BALANCE_PLAY_2ND, 80);
        defaults.Add(FirebaseRemoteConstant.CONTROL_BALANCE_PLAY_3RD, 60);
        defaults.Add(FirebaseRemoteConstant.CONTROL_BALANCE_PLAY_4TH, 40);
        defaults.Add(FirebaseRemoteConstant.CONTROL_BALANCE_PLAY_5TH, 20);

        // Indexes 0 to 3 map to the gold packs and 4 to 7 to the sun packs.
        // GetAPItemListFromFireBase reads them back in the same order.
        defaults.Add(FirebaseRemoteConstant.IAP_GOLD_PACK_1, itemList.itemList[0].value);
        defaults.Add(FirebaseRemoteConstant.IAP_GOLD_PACK_2, itemList.itemList[1].value);
        defaults.Add(FirebaseRemoteConstant.IAP_GOLD_PACK_3, itemList.itemList[2].value);
        defaults.Add(FirebaseRemoteConstant.IAP_GOLD_PACK_4, itemList.itemList[3].value);
        defaults.Add(FirebaseRemoteConstant.IAP_SUN_PACK_1, itemList.itemList[4].value);
        defaults.Add(FirebaseRemoteConstant.IAP_SUN_PACK_2, itemList.itemList[5].value);
        defaults.Add(FirebaseRemoteConstant.IAP_SUN_PACK_3, itemList.itemList[6].value);
        defaults.Add(FirebaseRemoteConstant.IAP_SUN_PACK_4, itemList.itemList[7].value);

        defaults.Add(FirebaseRemoteConstant.ADS_OPEN_BOX_SUN_PRICE, 50);
        defaults.Add(FirebaseRemoteConstant.ADS_OPEN_BOX_COOLDOWN_TIME, 10);
        defaults.Add(FirebaseRemoteConstant.ADS_OPEN_MENU_TIME, 3);


        defaults.Add(FirebaseRemoteConstant.ROOM_TEST_PATH, Room_DefaultTest);
        defaults.Add(FirebaseRemoteConstant.ROOM_REAL_PATH, Room_DefaultReal);
        defaults.Add(FirebaseRemoteConstant.ROOF_URL, Roof_Url);

        defaults.Add(FirebaseRemoteConstant.MATCH_SECONDS, 90);
        defaults.Add(FirebaseRemoteConstant.MATCH_JOIN_SECONDS, 15);
        defaults.Add(FirebaseRemoteConstant.MATCH_REFRESH_SECONDS, 120);

        defaults.Add(FirebaseRemoteConstant.ONLINEMODE_ACTIVE, 0);

        defaults.Add(FirebaseRemoteConstant.LEVELAI_MAX, 11);
        defaults.Add(FirebaseRemoteConstant.LEVELAI_MIN, 0);
        defaults.Add(FirebaseRemoteConstant.LEVELAI_COUNT, 3);

        defaults.Add(FirebaseRemoteConstant.OPTIMIZE_LIMITFOOD, 400);
        defaults.Add(FirebaseRemoteConstant.OPTIMIZE_LIMITBOT, 20);
        defaults.Add(FirebaseRemoteConstant.TIMESYNPOT_SERVER, 0.75F);
        defaults.Add(FirebaseRemoteConstant.CC_ROOM_LIMIT, 5);

        defaults.Add(FirebaseRemoteConstant.TIME_LIMIT_JOIN_ROOM, 3);
        defaults.Add(FirebaseRemoteConstant.OPTIMIZE_EFFECT, 0);

        defaults.Add(FirebaseRemoteConstant.RATING_TOP_COUNT, 2);
        defaults.Add(FirebaseRemoteConstant.LIMMIT_TOP, 10);

        // The bool is stored as the text "ON" or "OFF", because GetAdsConfig compares the string
        // value with "ON". A default taken from saved data therefore reads back unchanged when no
        // remote value exists.
        defaults.Add(FirebaseRemoteConstant.ENABLE_ADS, ((SaveGameManager.SaveDataGame._EnableAds) ? "ON" : "OFF"));
        // These ad defaults are the values already saved on the device. With no remote override,
        // GetAdsConfig finds no difference for them and does not trigger a save.
        defaults.Add(FirebaseRemoteConstant.ADS_RATE, SaveGameManager.SaveDataGame._AdsRate);
        defaults.Add(FirebaseRemoteConstant.SHOW_VIDEO_RATE, SaveGameManager.SaveDataGame._TimesShowVideo);
        defaults.Add(FirebaseRemoteConstant.SHOW_ADS_SECOND, SaveGameManager.SaveDataGame._TimeShowSecond);

        // Stored as 1 or 0. GetAdsConfig reads it as a string and tests for "1", so a saved true
        // becomes default 1, reads back as "1", and stays true.
        defaults.Add(FirebaseRemoteConstant.NEW_ADS_ENABLE, ((SaveGameManager.SaveDataGame.newAdsEnable) ? 1 : 0));
        // Registers one platform key and one type key for each index from 0 to ADS_DEFINE_TOTAL -
        // 1. When a saved array is null, its keys for that array get no default.
        for (int i = 0; i < FirebaseRemoteConstant.ADS_DEFINE_TOTAL; i++)
        {
            if (SaveGameManager.SaveDataGame.adsFlatform != null)
                defaults.Add(FirebaseRemoteConstant.ADS_FLATFORM[i], SaveGameManager.SaveDataGame.adsFlatform[i]);
            if (SaveGameManager.SaveDataGame.adsType != null)
                defaults.Add(FirebaseRemoteConstant.ADS_TYPE[i], SaveGameManager.SaveDataGame.adsType[i]);
        }

        defaults.Add(FirebaseRemoteConstant.DESIGN_FREEGIFT_COUNT_PLAY, SaveGameManager.SaveDataGame.designNumPlayForAGift);
        defaults.Add(FirebaseRemoteConstant.DESIGN_FREEGIFT_COUNT_VIEW, SaveGameManager.SaveDataGame.designViewAdsAGift);
        defaults.Add(FirebaseRemoteConstant.DESIGN_FREEGIFT_NUM_COIN, SaveGameManager.SaveDataGame.designNumCoinAGift);
        defaults.Add(FirebaseRemoteConstant.DESIGN_FREEGIFT_TIME_RESPAW, SaveGameManager.SaveDataGame.designtimingInteruptForAGift);
        defaults.Add(FirebaseRemoteConstant.DESIGN_FREEGIFT_MAX_ONDAY, SaveGameManager.SaveDataGame.designMaxGiftADay);
        // Defaults are registered before the fetch starts, so getters called while the fetch is in
        // flight already return these values.
        FirebaseRemoteConfig.SetDefaults(defaults);
        Debug.Log("RemoteConfig configured and ready!");

        // This catch only sees exceptions thrown while FetchData starts the fetch. Errors inside
        // the asynchronous fetch reach FetchComplete through the task instead.
        try
        {
            FetchData();
        }
        catch (System.Exception ex)
        {
            Debug.Log("<===#### Error FetchData RemoteController : " + ex);
        }


    }
    /// <summary>
    /// Starts an asynchronous fetch and returns at once. The result is handled later in
    /// FetchComplete, and until then _isFetchDataDone is false.
    /// </summary>
    public void FetchData()
    {
        Debug.Log("<>===### Fetching data...");
        _isFetchDataDone = false;
        // A cache expiration of zero asks Firebase to fetch fresh values on every call, rather
        // than reuse a cached fetch. Repeated fetches can lead to the throttled failure handled in
        // FetchComplete.
        System.Threading.Tasks.Task fetchTask =
        FirebaseRemoteConfig.FetchAsync(System.TimeSpan.Zero);
        // FetchComplete runs as a continuation of the task, on the main thread, and receives it
        // whether the task completed, faulted or was cancelled.
        fetchTask.ContinueWith(FetchComplete, TaskScheduler.FromCurrentSynchronizationContext());
    }
    /// <summary>
    /// The task's own state is only logged. The actual outcome comes from
    /// FirebaseRemoteConfig.Info, which reports the status of the last fetch.
    /// </summary>
    void FetchComplete(Task fetchTask)
    {
        Debug.Log("<>===### FetchComplete data...");
        if (fetchTask.IsCanceled)
        {
            Debug.Log("<>===### Fetch canceled.");
        }
        else if (fetchTask.IsFaulted)
        {
            Debug.Log("<>===### Fetch encountered an error.");
        }
        else if (fetchTask.IsCompleted)
        {
            Debug.Log("<>===### Fetch completed successfully!");
        }

        // Success, Failure and Pending each take their own branch. For any other status nothing
        // changes, and the flags keep their previous values.
        var info = FirebaseRemoteConfig.Info;
        switch (info.LastFetchStatus)
        {
            case LastFetchStatus.Success:
                // Activation has to come before GetAdsConfig and CheckVersion. Without it,
                // GetValue would keep returning the previously active values or the defaults.
                FirebaseRemoteConfig.ActivateFetched();
                // Neither flag is set to false on a later failure, so IsFetchSuccessful stays true
                // once any fetch has succeeded.
                IsFetchSuccessful = true;
                IsFetchThrotted = false;
                Debug.Log(String.Format("<>===### Remote data loaded and ready (last fetch time {0}).",
                           info.FetchTime));
                Debug.Log(string.Format("<>===### NewAdsEnable : {0}", FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.NEW_ADS_ENABLE).StringValue));
                GetAdsConfig();
                CheckVersion();
                // Set only after the saved settings have been updated and the version has been
                // checked, so code that polls this flag sees the synced values.
                _isFetchDataDone = true;
                // The loading screen is moved out only if it is still showing, and then with a
                // 2-second delay through a MEC coroutine.
                if (UILoading.Instance.IsActive == true)
                {
                    MEC.Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(2f, () =>
                    {
                        UILoading.Instance.MoveOut();
                    }));
                }

                break;
            case LastFetchStatus.Failure:
                switch (info.LastFetchFailureReason)
                {
                    case FetchFailureReason.Error:
                        Debug.Log("<>===### Fetch failed for unknown reason");
                        break;
                    // Only the throttled case sets a flag. A generic error is just logged and
                    // leaves the existing values active.
                    case FetchFailureReason.Throttled:
                        Debug.Log("<>===### Fetch throttled until " + info.ThrottledEndTime);
                        IsFetchThrotted = true;
                        break;
                }
                break;
            // Pending leaves _isFetchDataDone false and starts no new fetch.
            case LastFetchStatus.Pending:
                Debug.Log("<>===### Latest Fetch call still pending.");
                break;
        }
    }

    /// <summary>
    /// Copies remote ad and free-gift settings into the saved game data. Each value is compared
    /// with the saved one and written only when it differs, and isChange records whether any write
    /// happened.
    /// </summary>
    void GetAdsConfig()
    {
        bool isChange = false;
        // The comparison is exact and case-sensitive, so any value other than "ON", including
        // "on", turns ads off.
        bool enableAds = FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.ENABLE_ADS).StringValue.Equals("ON") ? true : false;
        if (SaveGameManager.SaveDataGame._EnableAds != enableAds)
        {
            SaveGameManager.SaveDataGame._EnableAds = enableAds;
            isChange = true;
        }

        string adsRate = FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.ADS_RATE).StringValue;
        if (!SaveGameManager.SaveDataGame._AdsRate.Equals(adsRate))
        {
            SaveGameManager.SaveDataGame._AdsRate = adsRate;
            isChange = true;
        }

        // int.Parse throws on a value that is not an integer string. Nothing here catches it, so
        // the method would stop before SaveGame.
        int showVideoRate = int.Parse(FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.SHOW_VIDEO_RATE).StringValue);
        if (SaveGameManager.SaveDataGame._TimesShowVideo != showVideoRate)
        {
            SaveGameManager.SaveDataGame._TimesShowVideo = showVideoRate;
            isChange = true;
        }

        int popupIntersitalTime = int.Parse(FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.SHOW_ADS_SECOND).StringValue);
        if (SaveGameManager.SaveDataGame._TimeShowSecond != popupIntersitalTime)
        {
            SaveGameManager.SaveDataGame._TimeShowSecond = popupIntersitalTime;
            isChange = true;
        }



        #region New Ads config

        // Only the exact string "1" enables this; every other value disables it.
        bool newAdsEnable = FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.NEW_ADS_ENABLE).StringValue.Equals("1") ? true : false;
        if (newAdsEnable != SaveGameManager.SaveDataGame.newAdsEnable)
        {
            SaveGameManager.SaveDataGame.newAdsEnable = newAdsEnable;
            isChange = true;
        }

        for (int i = 0; i < FirebaseRemoteConstant.ADS_DEFINE_TOTAL; i++)
        {
            // Recognizes "UNI" and "TAPDAQ". Any other string leaves the saved platform at this
            // index unchanged.
            string flatform = FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.ADS_FLATFORM[i]).StringValue;

            if (flatform.Equals("UNI"))
            {
                if (SaveGameManager.SaveDataGame.adsFlatform[i] != FirebaseRemoteConstant.enumAdsFlatform.ADS_FLATFORM_UNITY)
                {
                    SaveGameManager.SaveDataGame.adsFlatform[i] = FirebaseRemoteConstant.enumAdsFlatform.ADS_FLATFORM_UNITY;
                    isChange = true;
                }
            }
            else if (flatform.Equals("TAPDAQ"))
            {
                if (SaveGameManager.SaveDataGame.adsFlatform[i] != FirebaseRemoteConstant.enumAdsFlatform.ADS_FLATFORM_TAPDAQ)
                {
                    SaveGameManager.SaveDataGame.adsFlatform[i] = FirebaseRemoteConstant.enumAdsFlatform.ADS_FLATFORM_TAPDAQ;
                    isChange = true;
                }
            }

            // Recognizes "Interstitial", "Video" and "Reward", with an exact match. Any other
            // string leaves the saved type unchanged.
            string type = FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.ADS_TYPE[i]).StringValue;

            if (type.Equals("Interstitial"))
            {
                if (SaveGameManager.SaveDataGame.adsType[i] != FirebaseRemoteConstant.enumAdsType.ADS_TYPE_INTERSTITIAL)
                {
                    SaveGameManager.SaveDataGame.adsType[i] = FirebaseRemoteConstant.enumAdsType.ADS_TYPE_INTERSTITIAL;
                    isChange = true;
                }
            }
            else if (type.Equals("Video"))
            {
                if (SaveGameManager.SaveDataGame.adsType[i] != FirebaseRemoteConstant.enumAdsType.ADS_TYPE_VIDEO)
                {
                    SaveGameManager.SaveDataGame.adsType[i] = FirebaseRemoteConstant.enumAdsType.ADS_TYPE_VIDEO;
                    isChange = true;
                }
            }
            else if (type.Equals("Reward"))
            {
                if (SaveGameManager.SaveDataGame.adsType[i] != FirebaseRemoteConstant.enumAdsType.ADS_TYPE_REWARD)
                {
                    SaveGameManager.SaveDataGame.adsType[i] = FirebaseRemoteConstant.enumAdsType.ADS_TYPE_REWARD;
                    isChange = true;
                }

            }
        }

        // The five free-gift values are parsed as integers and synced the same way as the ad
        // settings, reusing one local variable.
        int valueNoDataInt = int.Parse(FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.DESIGN_FREEGIFT_NUM_COIN).StringValue);
        if (valueNoDataInt != SaveGameManager.SaveDataGame.designNumCoinAGift)
        {
            SaveGameManager.SaveDataGame.designNumCoinAGift = valueNoDataInt;
            isChange = true;
        }

        valueNoDataInt = int.Parse(FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.DESIGN_FREEGIFT_COUNT_PLAY).StringValue);
        if (valueNoDataInt != SaveGameManager.SaveDataGame.designNumPlayForAGift)
        {
            SaveGameManager.SaveDataGame.designNumPlayForAGift = valueNoDataInt;
            isChange = true;
        }

        valueNoDataInt = int.Parse(FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.DESIGN_FREEGIFT_COUNT_VIEW).StringValue);
        if (valueNoDataInt != SaveGameManager.SaveDataGame.designViewAdsAGift)
        {
            SaveGameManager.SaveDataGame.designViewAdsAGift = valueNoDataInt;
            isChange = true;
        }

        valueNoDataInt = int.Parse(FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.DESIGN_FREEGIFT_TIME_RESPAW).StringValue);
        if (valueNoDataInt != SaveGameManager.SaveDataGame.designtimingInteruptForAGift)
        {
            SaveGameManager.SaveDataGame.designtimingInteruptForAGift = valueNoDataInt;
            isChange = true;
        }


        valueNoDataInt = int.Parse(FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.DESIGN_FREEGIFT_MAX_ONDAY).StringValue);
        if (valueNoDataInt != SaveGameManager.SaveDataGame.designMaxGiftADay)
        {
            SaveGameManager.SaveDataGame.designMaxGiftADay = valueNoDataInt;
            isChange = true;
        }

        #endregion

        // Writes the save file at most once per sync, and not at all when every remote value
        // matched the saved data.
        if (isChange == true)
            SaveGameManager.SaveGame();
    }


    /// <summary>
    /// Logs a subset of the current values for debugging. Reading them has no side effects.
    /// </summary>
    public void DisplayData()
    {
        Debug.Log("<>===### Firebase Remote Config DisplayData");
        Debug.Log(String.Format("<>===### GAME_VERSION : {0}", (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.GAME_VERSION).LongValue));

        Debug.Log(String.Format("<>===### FIREBASE_CONTROL_BALANCE : {0}", (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.FIREBASE_CONTROL_BALANCE).LongValue));
        Debug.Log(String.Format("<>===### Match_Join_Seconds : {0}", FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.MATCH_JOIN_SECONDS).StringValue));
        Debug.Log(String.Format("<>===### Match_Seconds : {0}", FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.MATCH_SECONDS).StringValue));

        Debug.Log(String.Format("<>===### ONLINEMODE_ACTIVE : {0}", FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.ONLINEMODE_ACTIVE).StringValue));

        Debug.Log(String.Format("<>===### LEVELAI_MAX : {0}", FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.LEVELAI_MAX).StringValue));
        Debug.Log(String.Format("<>===### LEVELAI_MIN : {0}", FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.LEVELAI_MIN).StringValue));
        Debug.Log(String.Format("<>===### LEVELAI_COUNT : {0}", FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.LEVELAI_COUNT).StringValue));

        Debug.Log(String.Format("<>===### NewAdsEnable : {0}", FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.NEW_ADS_ENABLE).StringValue));

    }

    /// <summary>
    /// Runs after every successful fetch. For example, remote version 5 against saved _versionCode
    /// 4 opens UIException panel 2, while equal or lower remote versions do nothing.
    /// </summary>
    public void CheckVersion()
    {
        int gameVersion = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.GAME_VERSION).LongValue;
        Debug.Log(String.Format("<>===### gameVersion : {0}", gameVersion));
        if (gameVersion > SaveGameManager.SaveDataGame._versionCode)
        {
            UIException.Instance.MoveIn(2);
        }
    }
    /// <summary>
    /// The fallback of 120 applies only when the read throws. With no remote value, the registered
    /// default of 90 is returned.
    /// </summary>
    public int Get_Match_Seconds()
    {
        int x = 120;
        try
        {
           x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.MATCH_SECONDS).LongValue;
        }
        catch (System.Exception ex)
        {
            x = 120;
            Debug.LogError(string.Format("<====### Error when Get_Match_Seconds : {0}", ex));
        }

        return x;
    }

    /// <summary>
    /// Falls back to 30 only if the read throws; otherwise an unset key yields the registered
    /// default of 15.
    /// </summary>
    public int Get_Match_Join_Seconds()
    {
        int x = 30;
        try
        {
            x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.MATCH_JOIN_SECONDS).LongValue;
        }
        catch (System.Exception ex)
        {
            x = 30;
            Debug.LogError(string.Format("<====### Error when Get_Match_Join_Seconds : {0}", ex));
        }

        return x;
    }

    /// <summary>
    /// Falls back to 180 only if the read throws; otherwise an unset key yields the registered
    /// default of 120.
    /// </summary>
    public int Get_Match_Refresh_Seconds()
    {
        int x = 180;
        try
        {
            x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.MATCH_REFRESH_SECONDS).LongValue;
        }
        catch (System.Exception ex)
        {
            x = 180;
            Debug.LogError(string.Format("<====### Error when Get_Match_Refresh_Seconds : {0}", ex));
        }

        return x;
    }
    /// <summary>
    /// Initialize registers no default for SUN_TO_MINUTES, so only a remote value or the catch
    /// fallback of 10 applies here.
    /// </summary>
    public int GetSun_To_Minutes()
    {
        int x = 10;
        try
        {
            x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.SUN_TO_MINUTES).LongValue;
        }
        catch (System.Exception ex)
        {
            x = 10;
            Debug.Log(string.Format("<====### Error when Sun_To_Minutes : {0}", ex));
        }
        return x;

    }
    /// <summary>
    /// Unlike most getters, this one has no try/catch, so any exception from the read reaches the
    /// caller.
    /// </summary>
    public int GetGameVersion()
    {
        return (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.GAME_VERSION).LongValue;
    }
    static System.Action vr;
    /// <summary>
    /// Returns six values in a fixed order: index 0 holds FIREBASE_CONTROL_BALANCE, and indexes 1
    /// to 5 hold the 1st to 5th play values, with defaults 0, 100, 80, 60, 40, 20.
    /// </summary>
    public List<int> GetFIREBASE_CONTROL_BALANCE()
    {
        List<int> balanceList = new List<int>();

        balanceList.Add((int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.FIREBASE_CONTROL_BALANCE).LongValue);
        balanceList.Add((int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.CONTROL_BALANCE_PLAY_1ST).LongValue);
        balanceList.Add((int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.CONTROL_BALANCE_PLAY_2ND).LongValue);
        balanceList.Add((int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.CONTROL_BALANCE_PLAY_3RD).LongValue);
        balanceList.Add((int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.CONTROL_BALANCE_PLAY_4TH).LongValue);
        balanceList.Add((int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.CONTROL_BALANCE_PLAY_5TH).LongValue);

        return balanceList;
    }

    /// <summary>
    /// Overwrites the eight pack values of a fresh IAPItemList with the remote strings, using the
    /// same index mapping as Initialize.
    /// </summary>
    public IAPItemList GetAPItemListFromFireBase()
    {
        IAPItemList itemList = new IAPItemList();
        try
        {
            itemList.itemList[0].value = FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.IAP_GOLD_PACK_1).StringValue;
            itemList.itemList[1].value = FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.IAP_GOLD_PACK_2).StringValue;
            itemList.itemList[2].value = FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.IAP_GOLD_PACK_3).StringValue;
            itemList.itemList[3].value = FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.IAP_GOLD_PACK_4).StringValue;
            itemList.itemList[4].value = FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.IAP_SUN_PACK_1).StringValue;
            itemList.itemList[5].value = FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.IAP_SUN_PACK_2).StringValue;
            itemList.itemList[6].value = FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.IAP_SUN_PACK_3).StringValue;
            itemList.itemList[7].value = FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.IAP_SUN_PACK_4).StringValue;
        }
        catch (System.Exception ex)
        {
            // Replaces any partly overwritten list, so a failure returns the built-in values for
            // all eight packs rather than a mix.
            itemList = new IAPItemList();
            Debug.Log(string.Format("<>===### APItemList GetData Error : {0}", ex));
            return itemList;
        }
        return itemList;
    }

    /// <summary>
    /// The catch reassigns the built-in URL, so the caller still gets a usable value if the read
    /// throws.
    /// </summary>
    public string GetROOF_URL()
    {
        string url = Roof_Url;
        try
        {
            url = FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.ROOF_URL).StringValue;
        }
        catch (System.Exception ex)
        {
            url = Roof_Url;
            Debug.Log(string.Format("<====### Error when GetROOF_URL : {0}", ex));
        }
        return url;
    }

    /// <summary>
    /// Returns the remote path, or the registered default Room_DefaultTest when no remote value
    /// exists.
    /// </summary>
    public string GetROOM_TEST_PATH()
    {
        string path = Room_DefaultTest;
        try
        {
            path = FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.ROOM_TEST_PATH).StringValue;
        }
        catch (System.Exception ex)
        {
            path = Room_DefaultTest;
            Debug.Log(string.Format("<====### Error when GetROOM_TEST_PATH : {0}", ex));
        }
        return path;
    }

    /// <summary>
    /// Returns the remote path, or the registered default Room_DefaultReal when no remote value
    /// exists. The catch assigns Room_DefaultTest.
    /// </summary>
    public string GetROOM_REAL_PATH()
    {
        string path = Room_DefaultReal;
        try
        {
            path = FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.ROOM_REAL_PATH).StringValue;
        }
        catch (System.Exception ex)
        {
            path = Room_DefaultTest;
            Debug.Log(string.Format("<====### Error when GetROOM_REAL_PATH : {0}", ex));
        }
        return path;
    }


    /// <summary>
    /// The registered default is 3, while the catch fallback is 180.
    /// </summary>
    public int GetAds_open_menu_time()
    {
        int x = 180;
        try
        {
            x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.ADS_OPEN_MENU_TIME).LongValue;
        }
        catch (System.Exception ex)
        {
            x = 180;
            Debug.Log(string.Format("<====### Error when GetAds_open_menu_time : {0}", ex));
        }

        return x;
    }
    /// <summary>
    /// Falls back to 10, the same as its registered default, if the read throws.
    /// </summary>
    public int GetAds_open_box_cooldown_time()
    {
        int x = 10;
        try
        {
            x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.ADS_OPEN_BOX_COOLDOWN_TIME).LongValue;
        }
        catch (System.Exception ex)
        {
            x = 10;
            Debug.Log(string.Format("<====### Error when GetAds_open_box_cooldown_time : {0}", ex));
        }

        return x;
    }

    /// <summary>
    /// Falls back to 50, the same as its registered default, if the read throws.
    /// </summary>
    public int GetAds_open_box_sun_price()
    {
        int x = 50;
        try
        {
            x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.ADS_OPEN_BOX_SUN_PRICE).LongValue;
        }
        catch (System.Exception ex)
        {
            x = 50;
            Debug.Log(string.Format("<====### Error when GetAds_open_box_sun_price : {0}", ex));
        }

        return x;
    }

    /// <summary>
    /// Returns 0 without reading the config until the tutorial is done. After that, the remote
    /// value or the default of 0 applies.
    /// </summary>
    public int Get_OnlineMode_Active()
    {
        int x = 0;
        if (SaveGameManager.SaveDataGame._isDoneTutorial == false)
            return 0;
        try
        {
            x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.ONLINEMODE_ACTIVE).LongValue;
        }
        catch (System.Exception ex)
        {
            x = 0;
            Debug.LogError(string.Format("<====### Error when Get_OnlineMode_Active : {0}", ex));
        }

        return x;
    }

    /// <summary>
    /// The fallback of 11 matches the registered default. Callers get the remote value without a
    /// range check against Get_LevelAI_Min.
    /// </summary>
    public int Get_LevelAI_Max()
    {
        int x = 11;
        try
        {
            x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.LEVELAI_MAX).LongValue;
        }
        catch (System.Exception ex)
        {
            x = 11;
            Debug.LogError(string.Format("<====### Error when Get_LevelAI_Max : {0}", ex));
        }

        return x;
    }

    public int Get_LevelAI_Min()
    {
        int x = 0;
        try
        {
            x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.LEVELAI_MIN).LongValue;
        }
        catch (System.Exception ex)
        {
            x = 0;
            Debug.LogError(string.Format("<====### Error when Get_LevelAI_Min : {0}", ex));
        }

        return x;
    }

    /// <summary>
    /// The catch fallback is 0, while the registered default is 3.
    /// </summary>
    public int Get_LevelAI_Count()
    {
        int x = 0;
        try
        {
            x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.LEVELAI_COUNT).LongValue;
        }
        catch (System.Exception ex)
        {
            x = 0;
            Debug.LogError(string.Format("<====### Error when Get_LevelAI_Count : {0}", ex));
        }

        return x;
    }
    /// <summary>
    /// Set to true by FetchComplete on success and never set back to false.
    /// </summary>
    public bool IsFetchSuccessful { get; private set; } = false;
    /// <summary>
    /// Set to true on a throttled failure and cleared by the next successful fetch.
    /// </summary>
    public bool IsFetchThrotted { get; private set; } = false;


    /// <summary>
    /// FoodManager.Instance is read before the try, so it must exist when this is called. With no
    /// remote value, the registered default of 400 is returned.
    /// </summary>
    public int Get_Optimize_LimitFood()
    {
        int x = FoodManager.Instance._totalFood;
        try
        {
            x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.OPTIMIZE_LIMITFOOD).LongValue;
        }
        catch (System.Exception ex)
        {
            x = FoodManager.Instance._totalFood;
            Debug.LogError(string.Format("<====### Error when Get_Optimize_LimitFood : {0}", ex));
        }

        return x;
    }

    public int Get_Optimize_LimitBot()
    {
        int x = 20;
        try
        {
            x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.OPTIMIZE_LIMITBOT).LongValue;
        }
        catch (System.Exception ex)
        {
            x = 20;
            Debug.LogError(string.Format("<====### Error when Get_Optimize_LimitBot : {0}", ex));
        }

        return x;
    }

    /// <summary>
    /// Parses the string with the invariant culture, so "0.75" reads as 0.75 on every device,
    /// including those whose locale uses a decimal comma.
    /// </summary>
    public float Get_TimeSynpot_Server()
    {
        float x = 0.5f;
        try
        {
            x = float.Parse(FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.TIMESYNPOT_SERVER).StringValue, CultureInfo.InvariantCulture);
        }
        catch (System.Exception ex)
        {
            x = 0.5f;
            Debug.LogError(string.Format("<====### Error when Get_TimeSynpot_Server : {0}", ex));
        }

        return x;
    }

    public int Get_CC_Room_Limit()
    {
        int x = 5;
        try
        {
            x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.CC_ROOM_LIMIT).LongValue;
        }
        catch (System.Exception ex)
        {
            x = 5;
            Debug.LogError(string.Format("<====### Error when Get_CC_Room_Limit : {0}", ex));
        }

        return x;
    }

    /// <summary>
    /// The registered default is the integer 3, whose string "3" parses to 3f.
    /// </summary>
    public float Get_Time_Limit_Join_Room()
    {
        float x = 3f;
        try
        {
            x = float.Parse(FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.TIME_LIMIT_JOIN_ROOM).StringValue, CultureInfo.InvariantCulture);
        }
        catch (System.Exception ex)
        {
            x = 3;
            Debug.LogError(string.Format("<====### Error when Get_Time_Limit_Join_Room : {0}", ex));
        }

        return x;
    }


    /// <summary>
    /// A device whose quality settings disable effects always gets 1, whatever the remote value is.
    /// </summary>
    public int Get_Optimate_Effect()
    {
        int x = 0;
        try
        {
            x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.OPTIMIZE_EFFECT).LongValue;
        }
        catch (System.Exception ex)
        {
            x = 0;
            Debug.LogError(string.Format("<====### Error when Get_Optimate_Effect : {0}", ex));
        }
        Debug.Log("QualitySettingManager.Instance.IsDisableEffect() : " + QualitySettingManager.Instance.IsDisableEffect() + "/" + x);
        if (QualitySettingManager.Instance.IsDisableEffect() == true)
            x = 1;
        return x;
    }

    /// <summary>
    /// Clamps the result to at least 1. For example, a remote 0 or -3 becomes 1, while the default
    /// 2 passes through unchanged.
    /// </summary>
    public int Get_Rating_Top_Count()
    {
        int x = 1;
        try
        {
            x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.RATING_TOP_COUNT).LongValue;
        }
        catch (System.Exception ex)
        {
            x = 1;
            Debug.LogError(string.Format("<====### Error when Get_Optimate_Effect : {0}", ex));
        }
        if (x < 1)
            x = 1;

        return x;
    }


    /// <summary>
    /// Applies the same lower bound of 1, so a remote 0 becomes 1. The default is 10.
    /// </summary>
    public int Get_Limmit_Top()
    {
        int x = 10;
        try
        {
            x = (int)FirebaseRemoteConfig.GetValue(FirebaseRemoteConstant.LIMMIT_TOP).LongValue;
        }
        catch (System.Exception ex)
        {
            x = 10;
            Debug.LogError(string.Format("<====### Error when Get_Limmit_Top : {0}", ex));
        }
        if (x < 1)
            x = 1;

        return x;
    }

}
