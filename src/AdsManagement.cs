/*
 * Paces ads with a timer and a three-value state in stateShowAds, then shows popup or
 * rewarded-video ads through the UnityAdsController in unityAds. Update does nothing until InitAds
 * sets isInit. In state 0, Update counts seconds up to
 * SaveGameManager.SaveDataGame._TimeShowSecond and then moves to state 1, which CallShowAds
 * reports. ShowAds moves to state 2. The result callbacks move it back to 0 after a shown or
 * failed ad, or to 1 when no ad was ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManagement : MonoBehaviour
{
    public enum enumAdsShowType
    {
        ADS_SHOW_TYPE_POPUP = 0,
        ADS_SHOW_TYPE_VIDEO,
    }
    public static AdsManagement Instance;

    public UnityAdsController unityAds;

    private bool isInit;
    /// <summary>
    /// 0 means counting toward the next allowed ad, 1 means an ad may be shown, and 2 means a
    /// request is in progress. SetStateShowAds accepts any int.
    /// </summary>
    private int  stateShowAds;
    private float timeShowAds;
    private int adsShow;


    private void Awake()
    {
        Instance = this;
        isInit   = false;
        stateShowAds = 0;
    }

    /// <summary>
    /// Setup runs only on the first call; later calls only log. unityAds must be assigned first,
    /// because InitUnityAds is called on it.
    /// </summary>
    public void InitAds()
    {
        Debug.Log(string.Format("<^_^> InitAds -- isInit: {0} -- newAdsEnable: {1}",isInit,SaveGameManager.SaveDataGame.newAdsEnable));
        if (isInit == false)
        {
            stateShowAds = 0;
            isInit = true;
            timeShowAds = 0;
            adsShow = 0;
            unityAds.InitUnityAds();
        }
    }

    public void SetStateShowAds(int state)
    {
        stateShowAds = state;
    }

    public void ResetShowAds()
    {
        timeShowAds  = 0;
        stateShowAds = 0;
    }

    private void Update()
    {
        if (!isInit) return;

        if (stateShowAds == 0)
        {
            timeShowAds += Time.deltaTime;
            // For example, with the default 180 seconds at 60 frames per second this fires after
            // about 10800 frames. The timer does not advance in states 1 or 2, so time with an ad
            // ready or showing is not counted.
            if (timeShowAds >= SaveGameManager.SaveDataGame._TimeShowSecond)
            {
                timeShowAds  = 0;
                stateShowAds = 1;
                Debug.Log(string.Format("<Q>==### Can show Ads, stateShowAds: {0}",stateShowAds));
            }
        }
    }

    public bool CallShowAds()
    {
        return stateShowAds == 1;
    }

    /// <summary>
    /// The timer is read only in state 0. In that state the next Update moves to state 1. Otherwise
    /// the value waits until the state returns to 0, and the first Update then moves straight to 1.
    /// </summary>
    public void ForceForCallShowAds()
    {
        timeShowAds = SaveGameManager.SaveDataGame._TimeShowSecond;
    }

    /// <summary>
    /// When ads are disabled, nothing changes and stateShowAds keeps its value. Otherwise the state
    /// is set to 2 before the request. This order matters because NoAds can run synchronously and
    /// set it to 1, which a later assignment would overwrite.
    /// </summary>
    public void ShowAds(enumAdsShowType adsType)
    {
        if (SaveGameManager.SaveDataGame.newAdsEnable)
        {
            stateShowAds = 2;
            if (adsType == enumAdsShowType.ADS_SHOW_TYPE_POPUP)
            {
                ShowAdsPopup(ShowAdsPopupComplete, ShowAdsFail,NoAds);
            }
            else
            {
                ShowVideoAds(ShowAdsVideoComplete, ShowAdsFail,NoAds);
                adsShow = 0;
            }

        }
        else
        {
            Debug.Log(string.Format("<^_^> ads has disable"));
        }

    }

    /// <summary>
    /// The rewarded placement is used on both paths. The callback receives 100 and true for a
    /// Finished result, and 0 and false for any other result. If the placement is not ready, only
    /// NoAds runs.
    /// </summary>
    public void ShowVideoAds(System.Action<float , bool> onRewardVideoValidated, System.Action onFail ,System.Action NoAds)
    {
        UnityAdsController.enumUnityAdsType adsType = UnityAdsController.enumUnityAdsType.UNITY_ADS_TYPE_REWARD;
        bool unityAdsReady =  unityAds.IsHaveAds(adsType);

        int rand = UnityEngine.Random.Range(0, 2);
        Debug.Log("<Q>==###  Random video ads show rand: " + rand);
        rand = 1;
        if (rand == 0)
        {
            Debug.Log(string.Format("<Q>==### video but show Ads unity -- unityAdsReady:{0} -- unityAdsType: {1}", unityAdsReady, adsType));
            if(unityAdsReady)
            {
                unityAds.ShowAds(adsType,
                    (ShowResult result) => {
                        if (result == ShowResult.Finished)
                        {
                            onRewardVideoValidated(100f, true);
                        }
                        else
                        {
                            onRewardVideoValidated(0, false);
                        }
                    },
                    onFail);

            }else
            {
                NoAds.Invoke();
            }

          

        }
        else
        {
            Debug.Log(string.Format("<Q>==### video using Ads unity -- unityAdsReady:{0} -- unityAdsType:{1}", unityAdsReady, adsType));
            if(unityAdsReady)
            {
                unityAds.ShowAds(adsType,
                    (ShowResult result) =>
                    {
                        if (result == ShowResult.Finished)
                        {
                            onRewardVideoValidated(100f, true);
                        }
                        else
                        {
                            onRewardVideoValidated(0, false);
                        }
                    },
                    onFail);
            }else
            {
                NoAds.Invoke();

            }

        }
    }

    /// <summary>
    /// The ad type comes from adsType at slot numShowAdsPopUp. Reward and video map to those Unity
    /// types, and any other value keeps the interstitial default. The index must stay below the
    /// array length, which the wrap below keeps.
    /// </summary>
    void ShowAdsPopup(System.Action<float, bool> onAdsPopUpValidated, System.Action onFail, System.Action NoAds)
    {
        bool isFlagShowedAds = false;
        UnityAdsController.enumUnityAdsType adsType = UnityAdsController.enumUnityAdsType.UNITY_ADS_TYPE_INTERSTITIAL;
        FirebaseRemoteConstant.enumAdsType  ads     = SaveGameManager.SaveDataGame.adsType[SaveGameManager.SaveDataGame.numShowAdsPopUp];
        switch (SaveGameManager.SaveDataGame.adsType[SaveGameManager.SaveDataGame.numShowAdsPopUp])
        {
            case FirebaseRemoteConstant.enumAdsType.ADS_TYPE_REWARD:
                adsType = UnityAdsController.enumUnityAdsType.UNITY_ADS_TYPE_REWARD;
                break;

            case FirebaseRemoteConstant.enumAdsType.ADS_TYPE_VIDEO:
                adsType = UnityAdsController.enumUnityAdsType.UNITY_ADS_TYPE_VIDEO;
                break;


        }

        bool unityAdsReady = unityAds.IsHaveAds(adsType);
        // Both platform branches show through unityAds in the same way and differ only in their
        // logs.
        if (SaveGameManager.SaveDataGame.adsFlatform[SaveGameManager.SaveDataGame.numShowAdsPopUp] == FirebaseRemoteConstant.enumAdsFlatform.ADS_FLATFORM_TAPDAQ)
        {
            Debug.Log(string.Format("<Q>==### adsPopUp using Ads tapdaq "));
            Debug.Log(string.Format("<Q>==### adsPopUp but show Ads unity -- unityAdsReady:{0} -- unityAdsType: {1}", unityAdsReady, adsType));
            if (unityAdsReady)
            {
                isFlagShowedAds = true;
                unityAds.ShowAds(adsType,
                    (ShowResult result) =>
                    {
                        if (result == ShowResult.Finished)
                        {
                            onAdsPopUpValidated(100f, true);
                        }
                        else
                        {
                            onAdsPopUpValidated(0, false);
                        }
                    },
                    onFail);
            }
            else
            {
                NoAds();
            }


        }
        else
        {
            Debug.Log(string.Format("<Q>==### adsPopUp using Ads unity -- unityAdsReady:{0} -- unityAdsType: {1}", unityAdsReady, adsType));
            if (unityAdsReady)
            {
                isFlagShowedAds = true;
                unityAds.ShowAds(adsType,
                    (ShowResult result) =>
                    {
                        if (result == ShowResult.Finished)
                        {
                            onAdsPopUpValidated(100f, true);
                        }
                        else
                        {
                            onAdsPopUpValidated(0, false);
                        }
                    },
                    onFail);
            }
            else
            {
                NoAds();
            }
        }

        // The slot advances only when an ad was requested, so when no ad was ready the same slot
        // is used next time. For example, with ADS_DEFINE_TOTAL of 3, slot 2 becomes 3 and wraps
        // to 0.
        if (isFlagShowedAds)
        {
            SaveGameManager.SaveDataGame.numShowAdsPopUp++;
            if (SaveGameManager.SaveDataGame.numShowAdsPopUp >= FirebaseRemoteConstant.ADS_DEFINE_TOTAL)
            {
                SaveGameManager.SaveDataGame.numShowAdsPopUp = 0;
            }
        }


    }

    /// <summary>
    /// The state returns to 1 rather than 0, so CallShowAds stays true and the caller can retry
    /// without waiting.
    /// </summary>
    void NoAds()
    {
        stateShowAds = 1;
        Debug.Log(string.Format("<Q>==### NoAds, stateShowAds: {0}", stateShowAds));
    }

    /// <summary>
    /// This restarts the wait from the timer's current value, which is 0 unless ForceForCallShowAds
    /// ran.
    /// </summary>
    void ShowAdsFail()
    {
        stateShowAds = 0;
        Debug.Log(string.Format("<Q>==### Show Ads FAILE, stateShowAds: {0}", stateShowAds));
    }

    /// <summary>
    /// Both outcomes return to state 0, so a skipped ad costs the same wait as a watched one.
    /// rewardAmount is ignored.
    /// </summary>
    void ShowAdsPopupComplete(float rewardAmount, bool isWatchedAds)
    {
        stateShowAds = 0;
        if (isWatchedAds)
        {
            Debug.Log(string.Format("<Q>==### Show Pop-up Ads COMPLETE, stateShowAds: {0}", stateShowAds));
            Debug.Log(string.Format("<Q>==### Show pop up Ads ==> COMPLETE"));
        }
        else
        {
            Debug.Log(string.Format("<Q>==### Show pop up ads fail, stateShowAds: {0}", stateShowAds));
        }
    }

    /// <summary>
    /// A cancelled video also starts a new wait, and no reward is granted here.
    /// </summary>
    void ShowAdsVideoComplete(float rewardAmount, bool isWatchedRewardVideo)
    {
        stateShowAds = 0;
        if (isWatchedRewardVideo)
        {
            Debug.Log(string.Format("<Q>==### Show Video Ads COMPLETE, stateShowAds: {0}", stateShowAds));
            Debug.Log(string.Format("<Q>==### Show Video Ads ==> COMPLETE"));
        }
        else
        {
            Debug.Log(string.Format("<Q>==### Show Video Ads CANCEL, stateShowAds: {0}", stateShowAds));
        }
    }
}
