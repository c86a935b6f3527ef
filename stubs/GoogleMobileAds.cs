// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api, AdMob) and the mediation adapters
// that src/GoogleMobileAds/Mediation names. It is an ad service that serves at once: a requested ad
// is loaded (IsLoaded true, OnAdLoaded next frame); a shown ad opens and closes next frame, a
// rewarded video reporting its reward before it closes. Each show prints one Debug.Log line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Does nothing here and ignores the app id, whereas the SDK starts its ad service.
        /// </summary>
        public static void Initialize(string appId)
        {
        }

        public static void SetiOSAppPauseOnBackground(bool pause)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Top,
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>
    /// Nothing is drawn here, and the constructor ignores its unit, size and position. Every load
    /// succeeds, so OnAdFailedToLoad is never raised, unlike AdMob, which raises it when a request
    /// gets no ad.
    /// </summary>
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        bool destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            EngineLoop.Post(() =>
            {
                if (!destroyed) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            destroyed = true;
        }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        /// <summary>
        /// As with the banner, no load fails in this stub, so OnAdFailedToLoad is never raised.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        readonly string adUnitId;
        bool loaded;
        bool destroyed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            EngineLoop.Post(() =>
            {
                if (!destroyed) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return loaded && !destroyed;
        }

        public void Show()
        {
            if (!IsLoaded()) return;
            loaded = false;
            Debug.Log("AdMob: interstitial " + adUnitId + " shown");
            EngineLoop.Post(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            destroyed = true;
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        string adUnitId;
        bool loaded;

        RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            loaded = true;
            EngineLoop.Post(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("AdMob: rewarded video " + adUnitId + " shown");
            EngineLoop.Post(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                // The reward is fixed at type "reward" and amount 1, while AdMob reports the type
                // and amount set for the ad unit.
                OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}

// The mediation adapters: src only names these types (the Android clients behind UNITY_EDITOR/UNITY_ANDROID).
namespace GoogleMobileAds.Common.Mediation.Vungle
{
    public interface IVungleClient
    {
    }
}

namespace GoogleMobileAds.Common.Mediation.UnityAds
{
    public interface IUnityAdsClient
    {
    }
}

namespace GoogleMobileAds.Common.Mediation.IronSource
{
    public interface IIronSourceClient
    {
    }
}

namespace GoogleMobileAds.Android.Mediation.Vungle
{
    public class VungleClient : GoogleMobileAds.Common.Mediation.Vungle.IVungleClient
    {
        public static VungleClient Instance { get; } = new VungleClient();
    }
}

namespace GoogleMobileAds.Android.Mediation.UnityAds
{
    public class UnityAdsClient : GoogleMobileAds.Common.Mediation.UnityAds.IUnityAdsClient
    {
        public static UnityAdsClient Instance { get; } = new UnityAdsClient();
    }
}

namespace GoogleMobileAds.Android.Mediation.IronSource
{
    public class IronSourceClient : GoogleMobileAds.Common.Mediation.IronSource.IIronSourceClient
    {
        public static IronSourceClient Instance { get; } = new IronSourceClient();
    }
}
