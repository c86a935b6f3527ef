/*
 * Keeps one persistent SaveGameManager and the game's static save data, which LoadSaveGame must
 * fill before GetCurrentC, AddcurrentC or SaveGame run, since they dereference SaveDataGame.
 * Loading either builds fresh data with the list of skins not owned, or migrates an older save
 * through SynsNewVersionCode and writes it back. Each save bumps SaveGameId and migrates first if
 * the version code is behind. The coin helpers use SunCoin or BitCoin depending on a feature flag
 * and save after every change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SaveGameManager : MonoBehaviour
{
    public static SaveGameManager Instance;

    public static SaveGameData SaveDataGame;

    private void Awake()
    {
        // The first instance survives scene loads; any later copy destroys itself, so Instance
        // stays the first one.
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
    public static void LoadSaveGame()
    {
        // The "as" cast means a loaded object that is not a SaveGameData is handled the same as no
        // save at all.
        SaveDataGame = Weldenex.GameDataHelper.LoadPlayerData() as SaveGameData;
        if (SaveDataGame == null)
        {
            SaveDataGame = new SaveGameData();
            // AddListNotHave reads the skin lists from SkinManager.Instance, so that manager must
            // already exist when loading finds no save.
            AddListNotHave(SaveDataGame);
            SaveGame();
            Debug.Log("No game saved!");
        }
        else if(SynsNewVersionCode(SaveDataGame))
        {
            SaveGame();
        }
    }

    public static void SaveGame()
    {
        SaveGameData data = SaveDataGame;
        // Incremented on every write, including the writes that follow a migration.
        data.SaveGameId++;
        if (data._versionCode >= Weldenex.GameDataHelper.CURRENT_VERSION_CODE)
        {
            Weldenex.GameDataHelper.SavePlayerData(data);
        }
        else
        {
            // Migration runs before writing, so a stored save never carries a version code below
            // the current one.
            SynsNewVersionCode(data);
            Weldenex.GameDataHelper.SavePlayerData(data);
        }
    }

    public static int GetCurrentC()
    {
        if (GameDefineConstant.Instance.currentCostIsSun == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
        {
            return SaveDataGame.SunCoin;
        }
        return SaveDataGame.BitCoin;
    }

    public static void AddcurrentC(int value)
    {
        if (GameDefineConstant.Instance.currentCostIsSun == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
        {
            // The sound plays for any negative value. The balance is then floored at zero rather
            // than the spend being refused: with SunCoin 30 and value -50 it becomes -20 and is
            // set to 0.
            if (value < 0)
            {
                MusicGameController.Instance.PlaySoundOneShort("sfx_use_suns", 1f);
            }
            SaveDataGame.SunCoin += value;
            if (SaveDataGame.SunCoin < 0)
            {
                SaveDataGame.SunCoin = 0;
            }
        }
        else
        {
            if (value < 0)
            {
                MusicGameController.Instance.PlaySoundOneShort("sfx_use_suns", 1f);
            }
            SaveDataGame.BitCoin += value;
            if (SaveDataGame.BitCoin < 0)
            {
                SaveDataGame.BitCoin = 0;
            }
        }
        // Every balance change is written to storage immediately.
        SaveGame();
    }

    /// <summary>
    /// tra ve true neu phan mem phai luu lai du lieu do version code thay doi
    /// </summary>
    public static bool SynsNewVersionCode(SaveGameData saveData)
    {
        // An up-to-date save is left untouched and reports false, which tells LoadSaveGame not to
        // write.
        if (saveData._versionCode >= Weldenex.GameDataHelper.CURRENT_VERSION_CODE)
            return false;
        Debug.Log("<Q>==## version code: " + saveData._versionCode);
        // Starts after the saved version and includes the current version, so only steps newer
        // than the old version code are applied.
        for (int i = saveData._versionCode + 1; i <= Weldenex.GameDataHelper.CURRENT_VERSION_CODE; i++)
        {
            // Example: a save at version 7 with current version 10 runs steps 8, 9 and 10 in that
            // order. Versions with no case, such as 11 to 15 or 17, change nothing.
            switch (i)
            {
                case 1:
                    saveData.CountOpenedBud = 0;
                    saveData._IsCanAddGoodBud = true;
                    break;
                case 2:
                    saveData.DateAddBud = DateTime.Now;
                    break;
                case 3:
                    // AddListNotHave creates its own new list as well, so the list set here is
                    // replaced.
                    saveData.ListBugNotHave = new List<BugSkinModel>();
                    AddListNotHave(saveData);
                    break;
                case 4:
                    saveData.isNotifyEnable = true;
                    break;
                case 5:
                    saveData.dayCurrent = 864000000000L;
                    saveData.hasRated = false;
                    // Both next-day fields start equal to dayCurrent.
                    saveData.rateNextDay = saveData.dayCurrent;
                    saveData.notifyNextDay = saveData.dayCurrent;
                    saveData.hasPopUpNotifyAuth = false;
                    break;
                case 6:
                    saveData.numFreeGiftCollectADay = 0;
                    break;
                case 7:
                    // Both arrays are sized ADS_DEFINE_TOTAL, and every slot is filled with the
                    // Unity platform and the video type.
                    saveData.adsFlatform = new FirebaseRemoteConstant.enumAdsFlatform[FirebaseRemoteConstant.ADS_DEFINE_TOTAL];
                    saveData.adsType = new FirebaseRemoteConstant.enumAdsType[FirebaseRemoteConstant.ADS_DEFINE_TOTAL];
                    for (int j = 0; j < FirebaseRemoteConstant.ADS_DEFINE_TOTAL; j++)
                    {
                        if (saveData.adsFlatform != null)
                        {
                            saveData.adsFlatform[j] = FirebaseRemoteConstant.enumAdsFlatform.ADS_FLATFORM_UNITY;
                        }
                        if (saveData.adsType != null)
                        {
                            saveData.adsType[j] = FirebaseRemoteConstant.enumAdsType.ADS_TYPE_VIDEO;
                        }
                    }
                    saveData.numShowAdsPopUp = 0;
                    saveData.newAdsEnable = true;
                    break;
                case 8:
                    saveData.timeInterupt = DateTime.Now + TimeSpan.FromHours(48);
                    saveData.designNumCoinAGift = 0;
                    saveData.designViewAdsAGift = 0;
                    saveData.designtimingInteruptForAGift = 0;
                    saveData.designMaxGiftADay = 0;
                    break;
                case 9:
                    saveData._isLogState = 0;
                    break;
                case 10:
                    saveData.timeInteruptForFlower = DateTime.Now;
                    break;
                case 16:
                    break;
                case 18:
                    // This rebuilds the not-owned list like step 3, so a save migrating across
                    // both steps builds it twice, and the second result is the one kept.
                    saveData.ListBugNotHave = new List<BugSkinModel>();
                    AddListNotHave(saveData);
                    break;
                case 19:
                    saveData.RatingTopCount = 0;
                    break;
            }
        }
        // The version is stamped only after all steps, so a second call on the same data returns
        // false.
        saveData._versionCode = Weldenex.GameDataHelper.CURRENT_VERSION_CODE;
        return true;
    }
    /// <summary>
    /// Lists every skin id from 1 to the item count for each rarity 0 to 4, then drops the ones
    /// FindSkin reports as owned. For example, 3 common items give ids 1, 2 and 3 at rarity 0.
    /// </summary>
    private static void AddListNotHave(SaveGameData saveData)
    {
        int rare = 0;
        saveData.ListBugNotHave = new List<BugSkinModel>();
        BugSkinModel bugSkin;
        for (int i = 1; i < SkinManager.Instance.GetBug_CommonItemList().itemList.Count + 1; i++)
        {
            bugSkin = new BugSkinModel(i, rare,1);
            saveData.ListBugNotHave.Add(bugSkin);
        }

        rare = 1;
        for (int i = 1; i < SkinManager.Instance.GetBug_UncommonItemList().itemList.Count + 1; i++)
        {
            bugSkin = new BugSkinModel(i, rare,1);
            saveData.ListBugNotHave.Add(bugSkin);
        }

        rare = 2;
        for (int i = 1; i < SkinManager.Instance.GetBug_RareItemList().itemList.Count + 1; i++)
        {
            bugSkin = new BugSkinModel(i, rare,1);
            saveData.ListBugNotHave.Add(bugSkin);
        }

        rare = 3;
        for (int i = 1; i < SkinManager.Instance.GetBug_EpicItemList().itemList.Count + 1; i++)
        {
            bugSkin = new BugSkinModel(i, rare,1);
            saveData.ListBugNotHave.Add(bugSkin);
        }

        rare = 4;
        for (int i = 1; i < SkinManager.Instance.GetBug_LegendaryItemList().itemList.Count + 1; i++)
        {
            bugSkin = new BugSkinModel(i, rare,1);
            saveData.ListBugNotHave.Add(bugSkin);
        }

        Debug.Log("saveData.ListBugNotHave 1: " + saveData.ListBugNotHave.Count);
        // Matches are gathered into a separate list because removing from ListBugNotHave inside
        // its own foreach would throw InvalidOperationException.
        List<BugSkinModel> listDel = new List<BugSkinModel>();
        foreach (var item in saveData.ListBugNotHave)
        {
            if (saveData.FindSkin(item.skinId, item.bugRare) != null)
            {
                listDel.Add(item);
            }
        }

        foreach (var item in listDel)
        {
            saveData.ListBugNotHave.Remove(item);
        }

        Debug.Log("saveData.ListBugNotHave 2: " + saveData.ListBugNotHave.Count);
    }
}
