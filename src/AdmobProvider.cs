using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobProvider : MonoBehaviour, AdsProvider
{
    //Fields
    private RewardBasedVideoAd rewardBasedVideo;
    private BannerView bannerView;
    private InterstitialAd interstitial;
    private InterstitialAd videoInterstitial;

    private string ADMOB_ID = "YOUR_ADMOB_APP_ID";
    private string INTERSTITIAL_PLACEMENT_TAG = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    private string REWARD_VIDEO_PLACEMENT_TAG = "YOUR_REWARD_VIDEO_AD_UNIT_ID";
    private string VIDEO_PLACEMENT_TAG = "YOUR_VIDEO_AD_UNIT_ID";

    private bool rewardEarned = false;

    private float interstitialShowPercent = 100;
    private float rewardShowPercent = 100;
    private float videoShowPercent = 100;

    //Events
    public event Action<INTERSTITIAL_TYPE, bool> OnInterstitialShowComplete;
    public event Action<INTERSTITIAL_TYPE, bool> OnInterstitialLoadComplete;

    public event Action<REWARD_TYPE, bool> OnRewardShowComplete;
    public event Action<REWARD_TYPE, bool> OnRewardLoadComplete;

    public event Action<VIDEO_TYPE, bool> OnVideoShowComplete;
    public event Action<VIDEO_TYPE, bool> OnVideoLoadComplete;

    public static AdmobProvider Create()
    {
        GameObject go = new GameObject("AdmobProvider");
        go.transform.parent = AdsManager.instance.gameObject.transform;

        return go.AddComponent<AdmobProvider>();
    }

    public void Init()
    {
        Debug.Log(string.Format("<^_^> admob Init "));

        ADMOB_ID = "YOUR_ADMOB_APP_ID_RELEASE";

        MobileAds.SetiOSAppPauseOnBackground(true);
        MobileAds.Initialize(ADMOB_ID);

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    private void LoadBanner()
    {
#if UNITY_EDITOR
        string adUnitId = "unused";
#elif UNITY_ANDROID
        string adUnitId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "INSERT_IOS_BANNER_AD_UNIT_ID_HERE";
#else
        string adUnitId = "unexpected_platform";
#endif

        // Clean up banner ad before creating a new one.
        if (this.bannerView != null)
        {
            this.bannerView.Destroy();
        }
        this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);


        // Register for ad events.
        this.bannerView.OnAdLoaded += this.HandleAdLoaded;
        this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        this.bannerView.OnAdOpening += this.HandleAdOpened;
        this.bannerView.OnAdClosed += this.HandleAdClosed;
        this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

        this.bannerView.LoadAd(this.CreateAdRequest());


    }

    public void LoadInterstitial()
    {
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }

        INTERSTITIAL_PLACEMENT_TAG = "YOUR_INTERSTITIAL_AD_UNIT_ID_RELEASE";

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(INTERSTITIAL_PLACEMENT_TAG);

        // Register for ad events.
        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        this.interstitial.LoadAd(this.CreateAdRequest());
    }

    public void ShowInterstitial()
    {
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
    }

    public bool IsInterstitialReady
    {
        get
        {
            if (this.interstitial != null)
            {
                return interstitial.IsLoaded();
            }

            return false;
        }
    }

    public void LoadRewardVideo()
    {
        REWARD_VIDEO_PLACEMENT_TAG = "YOUR_REWARD_VIDEO_AD_UNIT_ID_RELEASE";

        rewardBasedVideo.LoadAd(this.CreateAdRequest(), REWARD_VIDEO_PLACEMENT_TAG);
    }


    public void ShowRewardVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardEarned = false;
            rewardBasedVideo.Show();
        }
    }

    public bool IsRewardVideoReady
    {
        get
        {
            return rewardBasedVideo.IsLoaded();
        }
    }

    public void LoadVideoInterstitial()
    {
        if (this.videoInterstitial != null)
        {
            this.videoInterstitial.Destroy();
        }

        VIDEO_PLACEMENT_TAG = "YOUR_VIDEO_AD_UNIT_ID_RELEASE";
        // Initialize an InterstitialAd.
        this.videoInterstitial = new InterstitialAd(VIDEO_PLACEMENT_TAG);

        // Register for ad events.
        this.videoInterstitial.OnAdLoaded += this.HandleVideoInterstitialLoaded;
        this.videoInterstitial.OnAdFailedToLoad += this.HandleVideoInterstitialFailedToLoad;
        this.videoInterstitial.OnAdOpening += this.HandleVideoInterstitialOpened;
        this.videoInterstitial.OnAdClosed += this.HandleVideoInterstitialClosed;
        this.videoInterstitial.OnAdLeavingApplication += this.HandleVideoInterstitialLeftApplication;
        // Load an Video interstitial ad.
        this.videoInterstitial.LoadAd(this.CreateAdRequest());
    }

    public void ShowVideoInterstitial()
    {
        if (this.videoInterstitial.IsLoaded())
        {
            this.videoInterstitial.Show();
        }
    }

    public bool IsVideoInterstitialReady
    {
        get
        {
            if (videoInterstitial != null)
            {
                return videoInterstitial.IsLoaded();
            }

            return false;
        }
    }

    public INTERSTITIAL_TYPE InterstitialProvider
    {
        get { return INTERSTITIAL_TYPE.Admob; }
    }

    public REWARD_TYPE RewardProvider
    {
        get { return REWARD_TYPE.Admob; }
    }

    public VIDEO_TYPE VideoProvider
    {
        get { return VIDEO_TYPE.Admob; }
    }

    public float InterstitialShowPercent
    {
        get
        {
            return interstitialShowPercent;
        }
    }

    public float RewardShowPercent
    {
        get
        {
            return rewardShowPercent;
        }
    }

    public float VideoShowPercent
    {
        get
        {
            return videoShowPercent;
        }
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLeftApplication event received");
    }
    #endregion


    #region Interstitial callback handlers
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        if (OnInterstitialLoadComplete != null)
        {
            OnInterstitialLoadComplete(InterstitialProvider ,true);
        }
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (OnInterstitialLoadComplete != null)
        {
            OnInterstitialLoadComplete(InterstitialProvider, false);
        }
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        if (OnInterstitialShowComplete != null)
        {
            OnInterstitialShowComplete(InterstitialProvider, true);
        }
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
    }

    #endregion

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        if (OnRewardLoadComplete != null)
        {
            OnRewardLoadComplete(RewardProvider ,true);
        }
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (OnRewardLoadComplete != null)
            OnRewardLoadComplete(RewardProvider, false);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        if (!rewardEarned && OnRewardShowComplete != null)
        {
            OnRewardShowComplete(RewardProvider, false);
        }
        rewardEarned = false;
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        rewardEarned = true;

        if( OnRewardShowComplete != null)
        {
            OnRewardShowComplete( RewardProvider, true);
        }
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
    }
    #endregion

    #region Video Interstitial callback handlers
    public void HandleVideoInterstitialLoaded(object sender, EventArgs args)
    {
        if (OnVideoLoadComplete != null)
        {
            OnVideoLoadComplete(VideoProvider, true);
        }
    }

    public void HandleVideoInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (OnVideoLoadComplete != null)
        {
            OnVideoLoadComplete(VideoProvider, false);
        }
    }

    public void HandleVideoInterstitialOpened(object sender, EventArgs args)
    {
    }

    public void HandleVideoInterstitialClosed(object sender, EventArgs args)
    {
        if (OnVideoShowComplete != null)
        {
            OnVideoShowComplete(VideoProvider, true);
        }
    }

    public void HandleVideoInterstitialLeftApplication(object sender, EventArgs args)
    {
    }
    #endregion
}
