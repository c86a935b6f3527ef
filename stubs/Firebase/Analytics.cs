// Stand-in for Firebase Analytics (Firebase.Analytics): each logged event and user property is printed as
// one line through Debug.Log ("[Analytics] event name key=value"), while collection is enabled.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        static bool collecting = true;

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            collecting = enabled;
        }

        public static void SetUserProperty(string name, string property)
        {
            if (collecting) Debug.Log("[Analytics] user property " + name + "=" + property);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            if (collecting) Debug.Log("[Analytics] event " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
