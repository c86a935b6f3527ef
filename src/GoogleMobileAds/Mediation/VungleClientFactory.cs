using GoogleMobileAds.Android.Mediation.Vungle;
using GoogleMobileAds.Common.Mediation.Vungle;

namespace GoogleMobileAds.Mediation
{
    public class VungleClientFactory
    {
        public static IVungleClient VungleInstance() =>
#if UNITY_EDITOR // assume Android if in the Editor
            VungleClient.Instance;
#elif UNITY_ANDROID
            VungleClient.Instance;
#else
            null;
#endif
    }
}
