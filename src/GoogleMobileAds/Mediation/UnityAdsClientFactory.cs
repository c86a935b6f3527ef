using GoogleMobileAds.Android.Mediation.UnityAds;
using GoogleMobileAds.Common.Mediation.UnityAds;

namespace GoogleMobileAds.Mediation
{
    public class UnityAdsClientFactory
    {
        public static IUnityAdsClient UnityAdsInstance() =>
#if UNITY_EDITOR // assume Android if in the Editor
            UnityAdsClient.Instance;
#elif UNITY_ANDROID
            UnityAdsClient.Instance;
#else
            null;
#endif
    }
}
