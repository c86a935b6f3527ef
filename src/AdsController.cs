/*
 * Wraps AdsManager's interstitial, video and reward ads in one persistent singleton that tracks
 * which kinds are loaded and paces popups on a timer. InitAds subscribes to AdsManager's load and
 * show events and requests every kind. Load handlers raise the ready flags and re-request failed
 * loads, while show handlers clear them and return stateShowAds to 0. Update counts seconds while
 * stateShowAds is 0 and marks a popup as due once _TimeShowSecond has passed. CallShowAds and
 * HasAdsPopUp tell callers whether to offer one, ShowAds plays it, and ShowRewardVideo runs the
 * free-gift flow with a timeout for when no ad answers.
 */
using System;
using MEC;
using UnityEngine;

/*
 * class AdsController để điều khiển các loại quảng cáo và call các method cần thiết khi xem xong quảng cáo hay tắt quảng cáo.
 * class có sử dụng method CallShowAds trả về true or false để biết các interstitial hay video có sẵn sàng hay chưa
 * Dev các MonoBehaviour nên sử dụng Call ở để đưa ra quyết định có nên gọi show quảng cáo hay không, nếu CallShowAds == true thì hãy hiện nút show ads cho người chơi
 */

public class AdsController : MonoBehaviour
{
    public enum enumAdsShowType
    {
        ADS_SHOW_TYPE_POPUP,
        ADS_SHOW_TYPE_VIDEO,
        ADS_SHOW_TYPE_REWARD,
    }

    /// <summary>
    /// Set by the first instance to wake, and later copies destroy their own GameObject, so every
    /// caller reaches this one object.
    /// </summary>
    public static AdsController Instance;

    private bool isInit;
    /// <summary>
    /// Popup pacing state: 0 counts time in Update, 1 means a popup is due, and 2 means ShowAds has
    /// started one. Each show-complete handler and each show path that finds nothing loaded sets it
    /// back to 0.
    /// </summary>
    private int stateShowAds;
    /// <summary>
    /// Seconds counted toward SaveDataGame._TimeShowSecond while stateShowAds is 0, and only Update
    /// adds to it.
    /// </summary>
    private float timeShowAds;
    /// <summary>
    /// Ready flags are raised only by the load-complete handlers. They are lowered by the Reload
    /// methods, by LoadAllAds and by the show-complete handlers.
    /// </summary>
    private bool interstitalIsReady;
    private bool rewardIsReady;
    private bool videoIsReady;
    /// <summary>
    /// The three show events are assigned with = in the Show methods. The three load events are
    /// invoked by the load handlers before the ready flags change.
    /// </summary>
    private event Action<INTERSTITIAL_TYPE, bool> onAdsPopUpValidated;
    private event Action<REWARD_TYPE, bool> onRewardShowValidated;
    private event Action<VIDEO_TYPE, bool> onVideoShowValidated;
    private event Action<INTERSTITIAL_TYPE, bool> onAdsPopUpLoadValidated;
    private event Action<REWARD_TYPE, bool> onRewardLoadValidated;
    private event Action<VIDEO_TYPE, bool> onVideoLoadValidated;

    private void Awake()
    {
        // The first instance survives scene loads and becomes the singleton. isInit stays false
        // until InitAds, so Update does nothing before then.
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
            isInit = false;
            stateShowAds = 0;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
    public bool CallShowAds(bool forceShow)
    {
        // Before the tutorial is finished, or when forced, the timer is skipped. Each call marks a
        // popup as due, so one is offered whenever an interstitial or video is loaded.
        if (SaveGameManager.SaveDataGame._isDoneTutorial == false || forceShow == true)
        {
            timeShowAds = 0;
            stateShowAds = 1;
        }

        // Returns true only when a popup is due and one is loaded. It never shows anything itself,
        // so the caller decides whether to call ShowAds.
        if (stateShowAds == 1 && HasAdsPopUp())
        {
            return true;
        }
        return false;
    }

    public void ForceForCallShowAds()
    {
        // Putting the counter at the threshold makes the next Update with stateShowAds at 0 reach
        // it. With _TimeShowSecond at 60, timeShowAds becomes 60, the next frame adds deltaTime,
        // and stateShowAds turns to 1. It has no effect before InitAds or while a popup is due or
        // playing.
        timeShowAds = SaveGameManager.SaveDataGame._TimeShowSecond;
    }
    
    public bool HasAdsPopUp()
    {
        // A loaded video counts because ShowAds can play a video in place of an interstitial. On a
        // false answer both kinds are re-requested, so each such call issues new load requests.
        if (interstitalIsReady || videoIsReady)
        {
            return true;
        }
        else
        {
            ReloadInterstitial();
            ReloadVideoAds();
            return false;
        }

    }

    public bool HasRewardAds()
    {
        if (rewardIsReady)
        {
            return true;
        }
        else
        {
            // Each false answer issues a new reward load request.
            ReloadRewardAds();
            return false;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (isInit == false)
        {
            return;
        }

        if(stateShowAds == 0)
        {
            // deltaTime makes this count real seconds regardless of frame rate. The counter is
            // zeroed when the popup becomes due, so a full interval follows once the show ends.
            timeShowAds += Time.deltaTime;
            if (timeShowAds >= SaveGameManager.SaveDataGame._TimeShowSecond)
            {
                timeShowAds = 0;
                stateShowAds = 1;
            }
        }
        
    }

    /// <summary>
    /// Init ads từ file load bên ngoài
    /// </summary>
    public void InitAds()
    {
        // The isInit guard keeps the six handlers from being subscribed twice if InitAds is called
        // again.
        if (isInit == false)
        {
            rewardIsReady = false;
            interstitalIsReady = false;
            videoIsReady = false;
            stateShowAds = 0;
            isInit = true;
            // Starting at half the interval makes the first popup due after half of it. With 60
            // seconds the counter starts at 30 and reaches 60 thirty seconds later.
            timeShowAds = SaveGameManager.SaveDataGame._TimeShowSecond/2;
            AdsManager.instance.Init();

            AdsManager.instance.OnInterstitialLoadComplete += Instance_OnInterstitialLoadComplete;
            AdsManager.instance.OnInterstitialShowFinished += Instance_OnInterstitialShowFinished;

            AdsManager.instance.OnRewardLoadComplete += Instance_OnRewardLoadComplete;
            AdsManager.instance.OnRewardShowFinished += Instance_OnRewardShowFinished;

            AdsManager.instance.OnVideoLoadComplete += Instance_OnVideoLoadComplete;
            AdsManager.instance.OnVideoShowFinished += Instance_OnVideoShowFinished;
            LoadAllAds();
        }
    }

    private void Instance_OnRewardShowFinished(REWARD_TYPE type, bool IsSucceeded)
    {
        if(onRewardShowValidated != null)
        {
            onRewardShowValidated.Invoke(type, IsSucceeded);
        }
        // ShowAdsVideoComplete runs after the caller's callback whatever that callback was, so the
        // state and the reward flag are always reset.
        ShowAdsVideoComplete(type, IsSucceeded);
    }

    private void Instance_OnRewardLoadComplete(REWARD_TYPE type, bool IsLoaded)
    {
        if(onRewardLoadValidated != null)
        {
            onRewardLoadValidated.Invoke(type, IsLoaded);
        }
        {
            // Once set, the flag is not cleared by a later failed load report. A failed load that
            // leaves it false requests another load at once, so failures keep retrying for as long
            // as they are reported.
            if (rewardIsReady == false)
            {
                rewardIsReady = IsLoaded;
            }
            if (rewardIsReady == false)
            {
                ReloadRewardAds();
            }
        }
    }

    private void Instance_OnVideoLoadComplete(VIDEO_TYPE type, bool IsLoaded)
    {
        if (onVideoLoadValidated != null)
        {
            onVideoLoadValidated.Invoke(type, IsLoaded);
        }
        {
            if (videoIsReady == false)
            {
                videoIsReady = IsLoaded;
            }
            if (videoIsReady == false)
            {
                ReloadVideoAds();
            }
        }
    }

    private void Instance_OnVideoShowFinished(VIDEO_TYPE type, bool IsSucceeded)
    {
        if (onVideoShowValidated != null)
        {
            onVideoShowValidated.Invoke(type, IsSucceeded);
        }
        // As in the reward handler, the state and video flag are reset here whatever callback the
        // show used.
        ShowAdsVideoInterstititalComplete(type, IsSucceeded);
    }

    private void Instance_OnInterstitialShowFinished(INTERSTITIAL_TYPE type, bool IsSucceeded)
    {
        if (onAdsPopUpValidated != null)
        {
            // ShowAdsPopup hands ShowAdsPopupComplete here: it runs once per shown popup.
            onAdsPopUpValidated.Invoke(type, IsSucceeded);
        }
    }

    private void Instance_OnInterstitialLoadComplete(INTERSTITIAL_TYPE type, bool IsLoaded)
    {
        if (onAdsPopUpLoadValidated != null)
        {
            onAdsPopUpLoadValidated.Invoke(type, IsLoaded);
        }
        {
            if (interstitalIsReady == false)
            {
                // Same latch-and-retry as the reward and video load handlers.
                interstitalIsReady = IsLoaded;
            }
            if (interstitalIsReady == false)
            {
                ReloadInterstitial();
            }
        }
    }

    public void ShowAds(FirebaseRemoteConstant.enumAdsType adsType)
    {
        if(SaveGameManager.SaveDataGame.newAdsEnable == true)
        {
            // State 2 stops Update from counting while an ad plays. A show method that finds
            // nothing loaded puts it back to 0.
            stateShowAds = 2;
            switch (adsType)
            {
                case FirebaseRemoteConstant.enumAdsType.ADS_TYPE_INTERSTITIAL:
                    {
                        ShowAdsPopup(ShowAdsPopupComplete);
                        break;
                    }
                case FirebaseRemoteConstant.enumAdsType.ADS_TYPE_VIDEO:
                    {
                        // When no video is loaded, a video request falls back to an interstitial.
                        if (videoIsReady == true)
                        {
                            ShowVideoInterstitialAds(ShowAdsVideoInterstititalComplete);
                        }
                        else
                        {
                            ShowAdsPopup(ShowAdsPopupComplete);
                        }
                        break;
                    }
                case FirebaseRemoteConstant.enumAdsType.ADS_TYPE_REWARD:
                    {
                        // A reward shown through ShowAds grants nothing: its callback only resets
                        // the state and the reward flag.
                        ShowVideoAds(ShowAdsVideoComplete);
                        break;
                    }
                default:
                    break;
            }
        }
        else
        {
        }
    }
    public void ReloadInterstitial()
    {
        // The flag drops before the request, so HasAdsPopUp and the Show methods treat the ad as
        // unavailable until a load-complete event reports success.
        interstitalIsReady = false;
        AdsManager.instance.LoadAllInterstitial();
    }

    public void ReloadRewardAds()
    {
        rewardIsReady = false;
        AdsManager.instance.LoadAllReward();
    }

    public void ReloadVideoAds()
    {
        videoIsReady = false;
        AdsManager.instance.LoadAllVideo();
    }
    public void LoadAllAds()
    {
        interstitalIsReady = false;
        rewardIsReady = false;
        videoIsReady = false;
        AdsManager.instance.LoadAllInterstitial();
        AdsManager.instance.LoadAllReward();
        AdsManager.instance.LoadAllVideo();
    }

    private void ShowAdsPopupComplete(INTERSTITIAL_TYPE type, bool IsSucceeded)
    {
        stateShowAds = 0;
        if (IsSucceeded == true)
        {
            timeShowAds = 0;
            SaveGameManager.SaveDataGame.numShowAdsPopUp++;
            // numShowAdsPopUp cycles from 0 to ADS_DEFINE_TOTAL minus 1. With a total of 5, a
            // count of 4 becomes 5 here and wraps to 0.
            if(SaveGameManager.SaveDataGame.numShowAdsPopUp >= FirebaseRemoteConstant.ADS_DEFINE_TOTAL)
            {
                SaveGameManager.SaveDataGame.numShowAdsPopUp = 0;
            }
        }
        else
        {
        }
        // Cleared on success and failure alike. No load is requested here, so the next HasAdsPopUp
        // call or show attempt starts one.
        interstitalIsReady = false;
    }

    private void ShowAdsVideoComplete(REWARD_TYPE type, bool IsSucceeded)
    {
        stateShowAds = 0;
        rewardIsReady = false;
    }

    private void ShowAdsVideoInterstititalComplete(VIDEO_TYPE type, bool IsSucceeded)
    {
        stateShowAds = 0;
        videoIsReady = false;
    }

    private void ShowAdsPopup(Action<INTERSTITIAL_TYPE, bool> showAdsPopUpCompleted)
    {
        if (interstitalIsReady == true)
        {
            {
                // The callback replaces, not adds to, any earlier one, so only the latest caller
                // is notified. It is set first, as a show that finds no ad reports at once.
                onAdsPopUpValidated = showAdsPopUpCompleted;
                AdsManager.instance.ShowInterstitial();

            }
        }
        else
        {
            stateShowAds = 0;
            ReloadInterstitial();
        }
    }

    public void ShowVideoAds(Action<REWARD_TYPE, bool> showAdsVideoComplete)
    {
        if (rewardIsReady == true)
        {
            {
                // If no reward is loaded, the callback is neither stored nor called. Callers
                // waiting on it need their own timeout, as ShowRewardVideo has.
                onRewardShowValidated = showAdsVideoComplete;
                AdsManager.instance.ShowReward();
            }
        }
        else
        {
            stateShowAds = 0;
            ReloadRewardAds();
        }
    }

    public void ShowVideoInterstitialAds(Action<VIDEO_TYPE, bool> showAdsVideoInterstitialComplete)
    {
        if (videoIsReady == true)
        {
            {
                onVideoShowValidated = showAdsVideoInterstitialComplete;
                AdsManager.instance.ShowVideo();
            }
        }
        else
        {
            stateShowAds = 0;
            ReloadVideoAds();
        }
    }

    #region  Reward gift
    public void ShowRewardVideo(int index)
    {
        Debug.Log("<====#### ShowRewardVideo");
        FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_CLICK_CHEST();
        // The int is cast without a range check. A value that matches no handled reward type
        // reaches the default branch of AdsRewardGetReward and grants nothing.
        GameDefineConstant.enumAdsRewardType rwType = (GameDefineConstant.enumAdsRewardType)index;
        LoadingWaiting.Instance.StartWaiting();
        bool _isInAds = false;
        bool _isRewarded = false;
        // The two flags above are captured by both closures below, so the ad callback and the
        // timeout see each other's progress.
        Timing.CallDelayed(1, () =>
        {
            try
            {
                Debug.Log("<====#### ShowVideoAds");
                StartGameManager.Instance.skipShowAdsPopUp = true;
                AdsController.Instance.ShowVideoAds((REWARD_TYPE adsType, bool isShowRewardVideoSuccessful) =>
                {
                    _isInAds = true;
                    Debug.Log($"<----------ViewAdsComplete -- {isShowRewardVideoSuccessful}");
                    if (isShowRewardVideoSuccessful) // if was call it's complete (watch ads full)
                    {
                        StartGameManager.Instance.HideFreeGiftIcon();
                        LoadingWaiting.Instance.EndWaiting();
                        

                        // The reward is granted on a full view and also on a close without
                        // completion, unless the timeout already granted it.
                        if (!_isRewarded) AdsRewardGetReward(rwType);
                    }
                    else // Skip by close // NO Callback from SDK
                    {
                        LoadingWaiting.Instance.EndWaiting();
                        StartGameManager.Instance.HideFreeGiftIcon();
                        AdsController.Instance.ReloadRewardAds();

                        if (!_isRewarded) AdsRewardGetReward(rwType);
                    }
                });

                // If no ad callback has arrived after 10 seconds, for example because no reward
                // was loaded, the overlay closes. The first such timeout raises
                // CountForceRewardAds to 1 and grants nothing, and the second reaches 2 and grants
                // the reward. _isRewarded then stops a late ad callback from granting it again.
                float ForceExitLiveTime = 10f;
                Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(ForceExitLiveTime, () =>
                {
                    if (!_isInAds)
                    {
                        LoadingWaiting.Instance.EndWaiting();

                        DataMenuToPlay.Instance.CountForceRewardAds++;
                        StartGameManager.Instance.countForceRewardAds = DataMenuToPlay.Instance.CountForceRewardAds;
                        if (StartGameManager.Instance.countForceRewardAds >= 2)
                        {
                            StartGameManager.Instance.HideFreeGiftIcon();
                            AdsController.Instance.ReloadRewardAds();
                            _isRewarded = true;
                            AdsRewardGetReward(rwType);
                        }
                    }
                }));

            }
            catch (Exception ex)
            {
                // Exceptions thrown while starting the show and the timer are caught. The ad
                // callback and the timeout body are not covered when they run after this block has
                // finished.
                Debug.Log("<==### Show Ads Error On Panel InGame : " + ex);
            }
        });
    }

    void AdsRewardGetReward(GameDefineConstant.enumAdsRewardType rwType)
    {
        switch (rwType)
        {
            case GameDefineConstant.enumAdsRewardType.ADS_FREE_TIME_REWARD_BOX:
                StartGameManager.Instance.FreeGiftActive();
                // Only this reward type has an effect, and every other value does nothing.
                StartGameManager.Instance.timeReloadAds = 5000;
                break;
            default:
                break;
        }
    }
    #endregion
}
