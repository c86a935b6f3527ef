// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that serves at once: once
// initialised every placement is ready; Show prints one Debug.Log line and calls the options'
// resultCallback next frame with ShowResult.Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static bool IsReady()
        {
            return initialized;
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads: " + placementId + " shown");
            EngineLoop.Post(() => showOptions?.resultCallback?.Invoke(ShowResult.Finished));
        }
    }
}
