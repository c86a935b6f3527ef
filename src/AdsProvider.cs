using System;

/// <summary>
/// Which ad network an interstitial, reward video or video interstitial comes from. The None value
/// marks a provider that does not serve that kind of ad; AdsManager then counts it as loaded and
/// moves on to the next provider.
/// </summary>
public enum INTERSTITIAL_TYPE
{
    InterstitialNone,
    Admob
}

public enum REWARD_TYPE
{
    RewardNone,
    Admob
}

public enum VIDEO_TYPE
{
    VideoNone,
    Admob
}

/// <summary>
/// One ad network as AdsManager drives it (AdmobProvider is one). Load calls report through the
/// On...LoadComplete events and Show calls through the On...ShowComplete events; the ...ShowPercent
/// values weight AdsManager's random pick between providers.
/// </summary>
public interface AdsProvider
{
    //Events
    event Action<INTERSTITIAL_TYPE, bool> OnInterstitialShowComplete;
    event Action<INTERSTITIAL_TYPE, bool> OnInterstitialLoadComplete;

    event Action<REWARD_TYPE, bool> OnRewardShowComplete;
    event Action<REWARD_TYPE, bool> OnRewardLoadComplete;

    event Action<VIDEO_TYPE, bool> OnVideoShowComplete;
    event Action<VIDEO_TYPE, bool> OnVideoLoadComplete;

    //Properties
    INTERSTITIAL_TYPE InterstitialProvider { get; }
    REWARD_TYPE RewardProvider { get; }
    VIDEO_TYPE VideoProvider { get; }

    float InterstitialShowPercent { get; }
    float RewardShowPercent { get; }
    float VideoShowPercent { get; }

    bool IsInterstitialReady { get; }
    bool IsRewardVideoReady { get; }
    bool IsVideoInterstitialReady { get; }

    //Methods
    void Init();

    void LoadInterstitial();
    void ShowInterstitial();

    void LoadRewardVideo();
    void ShowRewardVideo();

    void LoadVideoInterstitial();
    void ShowVideoInterstitial();
}
