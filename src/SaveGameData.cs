/*
 * Holds the player's saved state, serializable and derived from Weldenex.SaveGame, and its
 * constructor fills in the values for a fresh game. AdsManagement reads the ads settings here.
 * _TimeShowSecond is the wait between ads, newAdsEnable gates showing, and adsFlatform and adsType
 * give per-slot choices indexed by numShowAdsPopUp. The two lookup methods search the owned and
 * not-owned skin lists.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SaveGameData : Weldenex.SaveGame
{
    public bool _isDoneTutorial { get; set; }
    public int  _isLogState { get; set; }
    public int LastRoomId { get; set; }
    public int BitCoin { get; set; }
    public int SunCoin { get; set; }
    public int CurrentLevel { get; set;}
    public int CurrentExp { get; set; }
    public string Name { get; set; }
    public float TimePlay { get; set; }
    public bool _IsMusicMute { get; set; }
    public bool _IsNoAds { get; set; }
    public bool _IsFullLevel { get; set; }
    /// <summary>
    /// One entry per popup slot, sized to FirebaseRemoteConstant.ADS_DEFINE_TOTAL in the
    /// constructor. numShowAdsPopUp indexes this array together with adsType.
    /// </summary>
    public FirebaseRemoteConstant.enumAdsFlatform[] adsFlatform;

    public FirebaseRemoteConstant.enumAdsType[] adsType;

    public int CountPlay { get; set; }
    public int CountOpenedBud { get; set; }
    public DateTime DateAddBud { get; set; }
    public bool _IsCanAddGoodBud { get; set; }

    public string _AdsRate = "GeneralRate";
    public bool isNotifyEnable { get; set; }
    public long dayCurrent { get; set; }

    public bool hasRated { get; set; }
    public long rateNextDay { get; set; }
    public long notifyNextDay { get; set; }

    public bool hasPopUpNotifyAuth { get; set; }

    /// <summary>
    /// The number of seconds AdsManagement's timer must count before an ad becomes available. The
    /// constructor assigns the same defaults as these initializers.
    /// </summary>
    public int _TimeShowSecond = 180;
    public int _TimesShowVideo = 2;
    public bool _EnableAds = true;
    public int numFreeGiftCollectADay { get; set; }
    public DateTime timeInteruptForFlower { get; set; }
    public DateTime TimeEndEventHalloween { get; set; }
    public bool IsEventActive { get; set; }
    public int RatingTopCount { get; set; }

    public bool newAdsEnable { get; set; }
    /// <summary>
    /// The next popup slot to use. AdsManagement advances it after each requested popup ad and
    /// wraps it to 0 at ADS_DEFINE_TOTAL.
    /// </summary>
    public int numShowAdsPopUp { get; set; }
    public int _versionCode = Weldenex.GameDataHelper.CURRENT_VERSION_CODE;
    public DateTime timeInterupt { get; set; }
    //---------------//
    public int designNumPlayForAGift { get; set; }
    public int designViewAdsAGift { get; set; }
    public int designNumCoinAGift { get; set; }
    public int designtimingInteruptForAGift { get; set; }
    public int designMaxGiftADay { get; set; }


    //add bug
    public List<BugSkinModel> ListBug { get; set; }

    public List<BugSkinModel> ListBugNotHave { get; set; }

    public int SkinSelectedIndex { get; set; }
    public BugSkinModel SkinSelected { get; set; }

    //flower
    public List<FlowerModel> ListFlower { get; set; }

    public bool IsSetupSyncData;

    public SaveGameData()
    {
        _IsMusicMute = false;
        _isDoneTutorial = false;
        _isLogState = 0;
        LastRoomId = -1;
        BitCoin = 250;
        SunCoin = 0;
        Name = "Player One";
        TimePlay = 0;
        CurrentLevel = 0;
        CurrentExp = 0;
        _IsNoAds = false;
        _IsFullLevel = false;

        CountPlay = 0;
        CountOpenedBud = 0;
        _IsCanAddGoodBud = true;

        ListBug = new List<BugSkinModel>();
        ListBugNotHave = new List<BugSkinModel>();
        DateAddBud = DateTime.Now;
        isNotifyEnable = true;
        dayCurrent = 864000000000;
        hasRated = false;

        // The next-rate and next-notify markers start equal to dayCurrent.
        rateNextDay = dayCurrent;

        notifyNextDay = dayCurrent;
        hasPopUpNotifyAuth = false;
        numFreeGiftCollectADay = 0;
        numShowAdsPopUp = 0;
        // Set 48 hours after creation, using local time from DateTime.Now.
        timeInterupt = DateTime.Now + TimeSpan.FromHours(48);
        designNumPlayForAGift = 0;
        designNumCoinAGift = 0;
        designViewAdsAGift = 0;
        designtimingInteruptForAGift = 0;
        designMaxGiftADay = 0;

        timeInteruptForFlower = DateTime.Now;

        IsEventActive = false;
        TimeEndEventHalloween = new System.DateTime(2018, 08, 20);
        RatingTopCount = 0;

        ListBug.Add(new BugSkinModel(2, 0,1));
        

        SkinSelectedIndex = 3;
        // A separate object from the one added to ListBug, built with the same arguments.
        SkinSelected = new BugSkinModel(2, 0,1);

        ListFlower = new List<FlowerModel>();

        ListFlower.Add(new FlowerModel(0, -1, 0, 0));
        ListFlower.Add(new FlowerModel(1, -1,0,0));
        ListFlower.Add(new FlowerModel(2, -1,0,0));
        ListFlower.Add(new FlowerModel(3, -1,0,0));

        _AdsRate = "GeneralRate";
        _TimeShowSecond = 180;
        _TimesShowVideo = 2;
        _EnableAds = true;
        _versionCode = Weldenex.GameDataHelper.CURRENT_VERSION_CODE;

        // Every slot defaults to the Unity platform and the video type, so a new save requests
        // Unity video ads for each popup slot.
        adsFlatform = new FirebaseRemoteConstant.enumAdsFlatform[FirebaseRemoteConstant.ADS_DEFINE_TOTAL];
        adsType = new FirebaseRemoteConstant.enumAdsType[FirebaseRemoteConstant.ADS_DEFINE_TOTAL];
        for (int i = 0; i < FirebaseRemoteConstant.ADS_DEFINE_TOTAL; i++)
        {
            adsFlatform[i] = FirebaseRemoteConstant.enumAdsFlatform.ADS_FLATFORM_UNITY;
            adsType[i] = FirebaseRemoteConstant.enumAdsType.ADS_TYPE_VIDEO;
        }
        newAdsEnable = true;

    }
    /// <summary>
    /// Searches the owned skins in ListBug and returns the first entry matching both skinId and
    /// bugRare, or null when none matches.
    /// </summary>
    public BugSkinModel FindSkin(int skinID,int bugRare)
    {

        foreach (var item in ListBug)
        {
            if (item.skinId == skinID && item.bugRare==bugRare)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// Unlike FindSkin, this searches ListBugNotHave and returns a position, or -1 when absent. The
    /// index is valid only for that list.
    /// </summary>
    public int FindSkinIndex(int skinID, int bugRare)
    {
        for (int i = 0; i < ListBugNotHave.Count; i++)
        {
            var item = ListBugNotHave[i];

            if (item.skinId == skinID && item.bugRare == bugRare)
            {
                return i;
            }
        }
        return -1;
    }
}
