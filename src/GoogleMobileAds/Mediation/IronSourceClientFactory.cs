using GoogleMobileAds.Android.Mediation.IronSource;
using GoogleMobileAds.Common.Mediation.IronSource;

namespace GoogleMobileAds.Mediation
{
    public class IronSourceClientFactory
    {
        public static IIronSourceClient IronSourceInstance() =>
#if UNITY_EDITOR // assume Android if in the Editor
            IronSourceClient.Instance;
#elif UNITY_ANDROID
            IronSourceClient.Instance;
#else
            null;
#endif
    }
}
