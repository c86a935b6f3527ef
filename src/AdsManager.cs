/*
 * Chooses among ad providers and loads them in order for three ad kinds: interstitials, reward
 * videos and video interstitials. Each kind keeps its own load state, its current and loading
 * provider, and its own timeout. A load walks listProvider from a start index, one provider at a
 * time: it subscribes to the provider's load event, starts a timeout with Invoke, and moves on
 * when either one fires. A show picks a provider at random, weighted by its show percent, falls
 * back to the first ready provider, and forwards the provider's completion to the game's events.
 * Awake must run before Init, because AdmobProvider.Create parents its object under
 * AdsManager.instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    //Enums
    enum ADS_LOAD_STATE
    {
        Undefined,
        InProgress,
        Failed
    }

    //Fields
    private AdsProvider _CurrentRewardProvider;
    private AdsProvider _CurrentInterstitialProvider;
    /// <summary>
    /// The _Loading* fields remember which provider a load is waiting on, so the completion handler
    /// can unsubscribe from it and find the next index even if a show call has reassigned the
    /// matching _Current* field meanwhile.
    /// </summary>
    private AdsProvider _LoadingRewardProvider;
    private AdsProvider _LoadingInterstitialProvider;
    private AdsProvider _CurrentVideoInterstitialProvider;
    private AdsProvider _LoadingVideoProvider;

    /// <summary>
    /// Seconds given to Invoke before a provider's load is treated as failed, one value per ad
    /// kind.
    /// </summary>
    public float interstitalLoadtimerout = 10;
    public float rewardLoadtimerout = 10;
    public float videoLoadtimerout = 10;

    /// <summary>
    /// List order is the load order: chains walk it front to back. Only Init adds entries.
    /// </summary>
    private List<AdsProvider> listProvider = new List<AdsProvider>();

    private ADS_LOAD_STATE _interstitialLoadState;
    private ADS_LOAD_STATE _rewardLoadState;
    private ADS_LOAD_STATE _videoLoadState;

    //Properties
    public static AdsManager instance;

    /// <summary>
    /// Each event starts with an empty delegate, so it can be raised with no null check even when
    /// the game has no listeners.
    /// </summary>
    public event Action<INTERSTITIAL_TYPE, bool> OnInterstitialShowFinished = delegate { };
    public event Action<INTERSTITIAL_TYPE, bool> OnInterstitialLoadComplete = delegate { };

    public event Action<REWARD_TYPE, bool> OnRewardShowFinished = delegate { };
    public event Action<REWARD_TYPE, bool> OnRewardLoadComplete = delegate { };

    public event Action<VIDEO_TYPE, bool> OnVideoShowFinished = delegate { };
    public event Action<VIDEO_TYPE, bool> OnVideoLoadComplete = delegate { };

    //Methods
    void Awake()
    {
        // Singleton: the first instance survives scene loads, and any later copy destroys its own
        // GameObject.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Adds AdmobProvider only when the feature flag enables it. Each call creates and adds another
    /// provider, so call it once.
    /// </summary>
    public void Init()
    {
        // add admob
        if (GameDefineConstant.Instance.admobUsed == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
        {
            AdsProvider admobProvider = AdmobProvider.Create();
            admobProvider.Init();
            listProvider.Add(admobProvider);
        }
    }

    /// <summary>
    /// Weighted pick by InterstitialShowPercent. listTotals holds running sums, and the first sum
    /// above a random value in [0, total] wins. Example: percents 100 and 50 give totals [100,
    /// 150]; a value of 80 picks index 0 and 120 picks index 1. If the list is empty or all
    /// percents are zero, it returns -1.
    /// </summary>
    int RandInterstitialIndex()
    {
        int ret = -1;

        if (listProvider.Count <= 0)
            return ret;

        float[] listTotals = new float[listProvider.Count];
        float totalPercent = listTotals[0] = listProvider[0].InterstitialShowPercent;

        for (int i = 1; i < listProvider.Count; i++)
        {
            totalPercent = totalPercent + listProvider[i].InterstitialShowPercent;
            listTotals[i] = listTotals[i - 1] + listProvider[i].InterstitialShowPercent;
        }

        float randomValue = UnityEngine.Random.Range(0, totalPercent);

        for (int i = 0; i < listProvider.Count; i++)
        {
            if (listTotals[i] > randomValue)
                return i;
        }

        return ret;
    }

    /// <summary>
    /// Starts a chain at the first provider, so every provider gets a load attempt. It is ignored
    /// while a chain is InProgress.
    /// </summary>
    public void LoadAllInterstitial()
    {
        if (listProvider.Count <= 0)
            return;

        if (_interstitialLoadState == ADS_LOAD_STATE.Undefined ||
            _interstitialLoadState == ADS_LOAD_STATE.Failed)
        {
            _CurrentInterstitialProvider = listProvider[0];
            StartInterstitialRequiest();
        }
    }

    /// <summary>
    /// Starts the chain at the first provider whose type matches, so providers after it in the list
    /// are loaded too. Does nothing if no provider matches.
    /// </summary>
    public void LoadInterstitial(INTERSTITIAL_TYPE type)
    {
        if (_interstitialLoadState == ADS_LOAD_STATE.Undefined ||
            _interstitialLoadState == ADS_LOAD_STATE.Failed)
        {
            AdsProvider provider = listProvider.Find(x => x.InterstitialProvider == type);

            if (provider != null)
            {
                _CurrentInterstitialProvider = provider;
                StartInterstitialRequiest();
            }
        }
    }

    public void StartInterstitialRequiest()
    {
        // The state is set before the null check, so a null current provider leaves the kind
        // InProgress.
        _interstitialLoadState = ADS_LOAD_STATE.InProgress;

        if (_CurrentInterstitialProvider == null)
            return;

        _LoadingInterstitialProvider = _CurrentInterstitialProvider;

        // A provider of type InterstitialNone, or one already loaded, skips loading and completes
        // at once with true, which moves the chain on synchronously.
        if (_CurrentInterstitialProvider.InterstitialProvider != INTERSTITIAL_TYPE.InterstitialNone)
        {
            if (_CurrentInterstitialProvider.IsInterstitialReady == false)
            {
                _CurrentInterstitialProvider.OnInterstitialLoadComplete += HandleOnInterstitialLoadComplete;
                _CurrentInterstitialProvider.LoadInterstitial();
                // The timeout is started after LoadInterstitial, and the completion handler
                // cancels it by name.
                Invoke("HandleOnInterstitialLoadTimeOut", interstitalLoadtimerout);
                return;
            }
        }

        HandleOnInterstitialLoadComplete(_CurrentInterstitialProvider.InterstitialProvider, true);
    }

    /// <summary>
    /// Tries the weighted pick first; if it isn't ready, the first ready provider in list order is
    /// shown. The completion handler is subscribed just before Show and is removed when the
    /// provider reports the show finished.
    /// </summary>
    public void ShowInterstitial()
    {
        int randIndex = RandInterstitialIndex();

        if (randIndex != -1)
        {
            _CurrentInterstitialProvider = listProvider[randIndex];

            if (_CurrentInterstitialProvider.IsInterstitialReady == true)
            {
                _CurrentInterstitialProvider.OnInterstitialShowComplete += HandleOnInterstitialFinished;
                _CurrentInterstitialProvider.ShowInterstitial();
            }
            else
            {
                bool IsFailed = true;
                foreach (AdsProvider provider in listProvider)
                {
                    if (provider.IsInterstitialReady == true)
                    {
                        IsFailed = false;
                        _CurrentInterstitialProvider = provider;
                        _CurrentInterstitialProvider.OnInterstitialShowComplete += HandleOnInterstitialFinished;
                        _CurrentInterstitialProvider.ShowInterstitial();
                        break;
                    }
                }

                // No provider was ready; false is reported to the game at once.
                if (IsFailed == true)
                {
                    // The loop changed nothing here, so the reported type is that of the randomly
                    // picked provider.
                    OnInterstitialShowFinished(_CurrentInterstitialProvider.InterstitialProvider, false);
                }
            }
        }
    }

    /// <summary>
    /// Shows the first provider matching type without checking readiness here, so any not-ready
    /// handling is up to that provider.
    /// </summary>
    public void ShowInterstitial(INTERSTITIAL_TYPE type)
    {
        AdsProvider provider = listProvider.Find(x => x.InterstitialProvider == type);

        if (provider != null)
        {
            _CurrentInterstitialProvider = provider;
            _CurrentInterstitialProvider.OnInterstitialShowComplete += HandleOnInterstitialFinished;
            _CurrentInterstitialProvider.ShowInterstitial();
        }
    }

    void HandleOnInterstitialLoadTimeOut()
    {
        // The state check ignores a timeout that fires after the chain has finished and reset to
        // Undefined.
        if (_interstitialLoadState == ADS_LOAD_STATE.InProgress)
        {
            HandleOnInterstitialLoadComplete(_LoadingInterstitialProvider.InterstitialProvider, false);
        }
    }

    /// <summary>
    /// Handles both a real load result and a timeout. It cancels the pending timeout and
    /// unsubscribes from the loading provider. Removing a handler that was never added, as when the
    /// ready-at-once path calls this directly, does nothing.
    /// </summary>
    void HandleOnInterstitialLoadComplete(INTERSTITIAL_TYPE type, bool IsLoaded)
    {
        //Cancel Failed Time out func
        CancelInvoke("HandleOnInterstitialLoadTimeOut");

        _LoadingInterstitialProvider.OnInterstitialLoadComplete -= HandleOnInterstitialLoadComplete;
        OnInterstitialLoadComplete(type, IsLoaded);

        // The chain advances whether the load succeeded or not. Example: with two providers,
        // finishing index 0 starts index 1, and finishing index 1 gives index 2, which equals
        // Count, so the state returns to Undefined.
        int index = listProvider.IndexOf(_LoadingInterstitialProvider);
        index++;

        if (listProvider.Count > index)
        {
            _CurrentInterstitialProvider = listProvider[index];
            StartInterstitialRequiest();
        }
        else
        {
            _interstitialLoadState = ADS_LOAD_STATE.Undefined;
        }
    }

    void HandleOnInterstitialFinished(INTERSTITIAL_TYPE type, bool IsSucceeded)
    {
        // Unsubscribes from _CurrentInterstitialProvider before forwarding, so a later show on the
        // same provider doesn't raise the game event twice.
        _CurrentInterstitialProvider.OnInterstitialShowComplete -= HandleOnInterstitialFinished;
        OnInterstitialShowFinished(type, IsSucceeded);
    }

    /// <summary>
    /// Same weighted pick as RandInterstitialIndex, but using RewardShowPercent.
    /// </summary>
    int RandRewardIndex()
    {
        int ret = -1;

        if (listProvider.Count <= 0)
            return ret;

        float[] listTotals = new float[listProvider.Count];
        float totalPercent = listTotals[0] = listProvider[0].RewardShowPercent;

        for (int i = 1; i < listProvider.Count; i++)
        {
            totalPercent = totalPercent + listProvider[i].RewardShowPercent;
            listTotals[i] = listTotals[i - 1] + listProvider[i].RewardShowPercent;
        }

        float randomValue = UnityEngine.Random.Range(0, totalPercent);

        for (int i = 0; i < listProvider.Count; i++)
        {
            if (listTotals[i] > randomValue)
                return i;
        }

        return ret;
    }

    /// <summary>
    /// Starts the reward load chain at the first provider; it is ignored while one is InProgress.
    /// </summary>
    public void LoadAllReward()
    {
        if (listProvider.Count <= 0)
            return;

        if (_rewardLoadState == ADS_LOAD_STATE.Undefined ||
            _rewardLoadState == ADS_LOAD_STATE.Failed)
        {
            _CurrentRewardProvider = listProvider[0];
            StartRewardRequest();
        }
    }

    /// <summary>
    /// Starts the reward chain at the first provider matching type, then continues through the rest
    /// of the list.
    /// </summary>
    public void LoadReward(REWARD_TYPE type)
    {
        if (_rewardLoadState == ADS_LOAD_STATE.Undefined ||
            _rewardLoadState == ADS_LOAD_STATE.Failed)
        {
            AdsProvider provider = listProvider.Find(x => x.RewardProvider == type);

            if (provider != null)
            {
                _CurrentRewardProvider = provider;
                StartRewardRequest();
            }
        }
    }

    /// <summary>
    /// Same pick-then-fallback order as ShowInterstitial. For AdmobProvider, one show raises a
    /// single completion: true when the reward is granted, or false when the video closes without
    /// one.
    /// </summary>
    public void ShowReward()
    {
        int randIndex = RandRewardIndex();

        if (randIndex != -1)
        {
            _CurrentRewardProvider = listProvider[randIndex];

            if (_CurrentRewardProvider.IsRewardVideoReady == true)
            {
                _CurrentRewardProvider.OnRewardShowComplete += HandleOnRewardShowFinished;
                _CurrentRewardProvider.ShowRewardVideo();
            }
            else
            {
                bool IsFailed = true;
                foreach (AdsProvider provider in listProvider)
                {
                    if (provider.IsRewardVideoReady == true)
                    {
                        IsFailed = false;
                        _CurrentRewardProvider = provider;
                        _CurrentRewardProvider.OnRewardShowComplete += HandleOnRewardShowFinished;
                        _CurrentRewardProvider.ShowRewardVideo();
                        break;
                    }
                }

                if (IsFailed == true)
                {
                    // Reports failure with the type of the randomly picked provider, since no
                    // ready provider was found.
                    OnRewardShowFinished(_CurrentRewardProvider.RewardProvider, false);
                }
            }
        }
    }

    /// <summary>
    /// Shows the first provider matching type with no readiness check here.
    /// </summary>
    public void ShowReward(REWARD_TYPE type)
    {
        AdsProvider provider = listProvider.Find(x => x.RewardProvider == type);

        if (provider != null)
        {
            _CurrentRewardProvider = provider;
            _CurrentRewardProvider.OnRewardShowComplete += HandleOnRewardShowFinished;
            _CurrentRewardProvider.ShowRewardVideo();
        }
    }

    void StartRewardRequest()
    {
        // Set before the null check, like StartInterstitialRequiest, so a null provider leaves the
        // reward state InProgress.
        _rewardLoadState = ADS_LOAD_STATE.InProgress;

        if (_CurrentRewardProvider == null)
            return;

        _LoadingRewardProvider = _CurrentRewardProvider;

        // A RewardNone provider, or one already ready, completes at once with true instead of
        // loading.
        if (_CurrentRewardProvider.RewardProvider != REWARD_TYPE.RewardNone &&
            _CurrentRewardProvider.IsRewardVideoReady == false)
        {
            _CurrentRewardProvider.OnRewardLoadComplete += HandleOnRewardLoadComplete;
            _CurrentRewardProvider.LoadRewardVideo();
            Invoke("HandleOnRewardLoadTimeOut", rewardLoadtimerout);
        }
        else
        {
            HandleOnRewardLoadComplete(_CurrentRewardProvider.RewardProvider, true);
        }
    }

    void HandleOnRewardShowFinished(REWARD_TYPE type, bool IsSucceeded)
    {
        // Unsubscribes first, so only the first completion of a show reaches OnRewardShowFinished.
        _CurrentRewardProvider.OnRewardShowComplete -= HandleOnRewardShowFinished;
        OnRewardShowFinished(type, IsSucceeded);
    }

    //This calls timeout
    void HandleOnRewardLoadTimeOut()
    {
        // Only acts while a chain is running; a late timeout after the reset does nothing.
        if (_rewardLoadState == ADS_LOAD_STATE.InProgress)
        {
            HandleOnRewardLoadComplete(_LoadingRewardProvider.RewardProvider, false);
        }
    }

    /// <summary>
    /// Cancels the reward timeout, unsubscribes from the loading provider, forwards the result,
    /// then moves to the next provider in the list.
    /// </summary>
    void HandleOnRewardLoadComplete(REWARD_TYPE type, bool IsLoaded)
    {
        //Cancel failed time out func
        CancelInvoke("HandleOnRewardLoadTimeOut");

        _LoadingRewardProvider.OnRewardLoadComplete -= HandleOnRewardLoadComplete;
        OnRewardLoadComplete(type, IsLoaded);

        // IndexOf finds the provider that just finished. Adding one gives the next index, and
        // reaching Count ends the chain with Undefined.
        int index = listProvider.IndexOf(_LoadingRewardProvider);
        index++;

        if (listProvider.Count > index)
        {
            _CurrentRewardProvider = listProvider[index];
            StartRewardRequest();
        }
        else
        {
            _rewardLoadState = ADS_LOAD_STATE.Undefined;
        }
    }

    /// <summary>
    /// Same weighted pick as the other two, but using VideoShowPercent; it returns -1 for an empty
    /// list or when all percents are zero.
    /// </summary>
    int RandVideoIndex()
    {
        int ret = -1;

        if (listProvider.Count <= 0)
            return ret;

        float[] listTotals = new float[listProvider.Count];
        float totalPercent = listTotals[0] = listProvider[0].VideoShowPercent;

        for (int i = 1; i < listProvider.Count; i++)
        {
            totalPercent = totalPercent + listProvider[i].VideoShowPercent;
            listTotals[i] = listTotals[i - 1] + listProvider[i].VideoShowPercent;
        }

        float randomValue = UnityEngine.Random.Range(0, totalPercent);

        for (int i = 0; i < listProvider.Count; i++)
        {
            if (listTotals[i] > randomValue)
                return i;
        }

        return ret;
    }

    /// <summary>
    /// Starts the video load chain at the first provider unless one is already InProgress.
    /// </summary>
    public void LoadAllVideo()
    {
        if (listProvider.Count <= 0)
            return;

        if (_videoLoadState == ADS_LOAD_STATE.Undefined ||
            _videoLoadState == ADS_LOAD_STATE.Failed)
        {
            _CurrentVideoInterstitialProvider = listProvider[0];
            StartVideoRequest();
        }
    }

    /// <summary>
    /// Starts the video chain at the first provider matching type; later providers are loaded after
    /// it.
    /// </summary>
    public void LoadVideo(VIDEO_TYPE type)
    {
        if (_videoLoadState == ADS_LOAD_STATE.Undefined ||
            _videoLoadState == ADS_LOAD_STATE.Failed)
        {
            AdsProvider provider = listProvider.Find(x => x.VideoProvider == type);

            if (provider != null)
            {
                _CurrentVideoInterstitialProvider = provider;
                StartVideoRequest();
            }
        }
    }

    /// <summary>
    /// Same pick-then-fallback order as ShowInterstitial, using IsVideoInterstitialReady.
    /// </summary>
    public void ShowVideo()
    {
        int randIndex = RandVideoIndex();

        if (randIndex != -1)
        {
            _CurrentVideoInterstitialProvider = listProvider[randIndex];

            if (_CurrentVideoInterstitialProvider.IsVideoInterstitialReady == true)
            {
                _CurrentVideoInterstitialProvider.OnVideoShowComplete += HandleOnVideoShowFinished;
                _CurrentVideoInterstitialProvider.ShowVideoInterstitial();
            }
            else
            {
                bool IsFailed = true;
                foreach (AdsProvider provider in listProvider)
                {
                    if (provider.IsVideoInterstitialReady == true)
                    {
                        IsFailed = false;
                        _CurrentVideoInterstitialProvider = provider;
                        _CurrentVideoInterstitialProvider.OnVideoShowComplete += HandleOnVideoShowFinished;
                        _CurrentVideoInterstitialProvider.ShowVideoInterstitial();
                        break;
                    }
                }

                if (IsFailed == true)
                {
                    // Reports failure with the randomly picked provider's type, since none was
                    // ready.
                    OnVideoShowFinished(_CurrentVideoInterstitialProvider.VideoProvider, false);
                }
            }
        }
    }

    /// <summary>
    /// Shows the first matching provider without a readiness check here.
    /// </summary>
    public void ShowVideo(VIDEO_TYPE type)
    {
        AdsProvider provider = listProvider.Find(x => x.VideoProvider == type);

        if (provider != null)
        {
            _CurrentVideoInterstitialProvider = provider;
            _CurrentVideoInterstitialProvider.OnVideoShowComplete += HandleOnVideoShowFinished;
            _CurrentVideoInterstitialProvider.ShowVideoInterstitial();
        }
    }

    void StartVideoRequest()
    {
        // Marks the chain InProgress before the null check, so a null provider leaves it
        // InProgress.
        _videoLoadState = ADS_LOAD_STATE.InProgress;

        if (_CurrentVideoInterstitialProvider == null)
            return;

        _LoadingVideoProvider = _CurrentVideoInterstitialProvider;

        // A VideoNone provider, or one already ready, completes at once with true.
        if (_CurrentVideoInterstitialProvider.VideoProvider != VIDEO_TYPE.VideoNone &&
            _CurrentVideoInterstitialProvider.IsVideoInterstitialReady == false)
        {
            _CurrentVideoInterstitialProvider.OnVideoLoadComplete += HandleOnVideoLoadComplete;
            _CurrentVideoInterstitialProvider.LoadVideoInterstitial();
            // Timeout for this provider's video load; HandleOnVideoLoadComplete cancels it by
            // name.
            Invoke("HandleOnVideoLoadTimeOut", videoLoadtimerout);
        }
        else
        {
            HandleOnVideoLoadComplete(_CurrentVideoInterstitialProvider.VideoProvider, true);
        }
    }

    void HandleOnVideoShowFinished(VIDEO_TYPE type, bool IsSucceeded)
    {
        // Unsubscribes first, so repeated completions from one show reach the game only once.
        _CurrentVideoInterstitialProvider.OnVideoShowComplete -= HandleOnVideoShowFinished;
        OnVideoShowFinished(type, IsSucceeded);
    }

    void HandleOnVideoLoadTimeOut()
    {
        // Ignored once the video chain has finished and reset to Undefined.
        if (_videoLoadState == ADS_LOAD_STATE.InProgress)
        {
            HandleOnVideoLoadComplete(_LoadingVideoProvider.VideoProvider, false);
        }
    }

    /// <summary>
    /// Cancels the timeout, unsubscribes from the loading provider, and forwards the load result to
    /// the game.
    /// </summary>
    void HandleOnVideoLoadComplete(VIDEO_TYPE type, bool IsLoaded)
    {
        //Cancel Failed Time out func
        CancelInvoke("HandleOnVideoLoadTimeOut");

        _LoadingVideoProvider.OnVideoLoadComplete -= HandleOnVideoLoadComplete;
        OnVideoLoadComplete(type, IsLoaded);

        int index = listProvider.IndexOf(_LoadingVideoProvider);
        index++;

        // Continues to the next provider, whether the load succeeded or failed, until the list is
        // exhausted; then it resets the state so a new chain can start.
        if (listProvider.Count > index)
        {
            _CurrentVideoInterstitialProvider = listProvider[index];
            StartVideoRequest();
        }
        else
        {
            _videoLoadState = ADS_LOAD_STATE.Undefined;
        }
    }
}
