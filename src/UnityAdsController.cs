/*
 * Wraps the Unity Ads API to initialize with a game id, check readiness and show an ad by
 * placement, mapping the three ad kinds to placement names. Each show stores its completion
 * callback in a single field. A shared ShowOptions routes every result to that field, so
 * InitUnityAds must run before any show.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsController : MonoBehaviour
{
    public enum enumUnityAdsType
    {
        UNITY_ADS_TYPE_INTERSTITIAL = 0,
        UNITY_ADS_TYPE_VIDEO,
        UNITY_ADS_TYPE_REWARD,
    }



    private ShowOptions _ShowAdsOption;
    /// <summary>
    /// Holds the callback of the most recent show. A new show replaces it, so only the latest
    /// caller hears a result.
    /// </summary>
    private System.Action<ShowResult> actionCallBack;


    public string [] unityPlacementID = { "video", "rewardedVideo" };
    /// <summary>
    /// The interstitial and video kinds use the same placement name, so they share one readiness
    /// state.
    /// </summary>
    private string UNITY_INTERSTITIAL_PLACEMENT_TAG = "video";
    private string UNITY_REWARD_VIDEO_PLACEMENT_TAG = "rewardedVideo";
    private string UNITY_VIDEO_PLACEMENT_TAG = "video";
    public bool TestMode;
    

    public string AppleID = "YOUR_APPLE_GAME_ID";
    public string GoogleID = "YOUR_GOOGLE_GAME_ID";

    /// <summary>
    /// An id of "-1" reverts to the field's initial text. Only GoogleID is passed to
    /// Advertisement.Initialize, on any platform.
    /// </summary>
    public void InitUnityAds()
    { 
        if (AppleID.Equals("-1"))
        {
            AppleID = "YOUR_APPLE_GAME_ID";
        } 
        
        if (GoogleID.Equals("-1"))
        {
            GoogleID = "YOUR_GOOGLE_GAME_ID";
        }

        string game_id = string.Empty;
        game_id = GoogleID;
        Debug.Log(string.Format("<^_^> InitUnityAds -- GameId: {0}",game_id));

        Advertisement.Initialize(game_id, TestMode);
        _ShowAdsOption = new ShowOptions();
        _ShowAdsOption.resultCallback = OnAdsCallbackHandler;
    }

    public bool IsHaveAds(enumUnityAdsType adsType)
    {
        bool isHaveAds = false;
        switch (adsType)
        {
            case enumUnityAdsType.UNITY_ADS_TYPE_INTERSTITIAL:
                 isHaveAds = IsHaveAds(UNITY_INTERSTITIAL_PLACEMENT_TAG);
                break;

            case enumUnityAdsType.UNITY_ADS_TYPE_REWARD:
                isHaveAds = IsHaveAds(UNITY_REWARD_VIDEO_PLACEMENT_TAG);
                break;

            case enumUnityAdsType.UNITY_ADS_TYPE_VIDEO:
                 isHaveAds = IsHaveAds(UNITY_VIDEO_PLACEMENT_TAG);
                break;
        }

        return isHaveAds;

    }

    public void ShowAds(enumUnityAdsType adsType, System.Action<ShowResult> OnComplete , System.Action OnFail)
    {
        switch (adsType)
        {
            case enumUnityAdsType.UNITY_ADS_TYPE_INTERSTITIAL:
                    ShowAds(UNITY_INTERSTITIAL_PLACEMENT_TAG, OnComplete,OnFail);
                break;

            case enumUnityAdsType.UNITY_ADS_TYPE_REWARD:
                    ShowAds(UNITY_REWARD_VIDEO_PLACEMENT_TAG, OnComplete, OnFail);
                break;

            case enumUnityAdsType.UNITY_ADS_TYPE_VIDEO:
                    ShowAds(UNITY_VIDEO_PLACEMENT_TAG, OnComplete, OnFail);
                break;

        }
    }


    /// <summary>
    /// When the placement is not ready, OnFail runs synchronously and OnComplete is never stored or
    /// called.
    /// </summary>
    public void ShowAds(string adsId, System.Action<ShowResult> OnComplete,System.Action OnFail)
    {
        if (Advertisement.IsReady(adsId))
        {
            Debug.Log(string.Format("<--------- unityShowAds has ads -- adsId: {0}",adsId));
            actionCallBack = OnComplete;
            Advertisement.Show(adsId, _ShowAdsOption);
        }
        else
        {
            Debug.Log(string.Format("<--------- unityShowAds no ads -- adsId: {0}", adsId));
            OnFail();
        }

    }

    /// <summary>
    /// With no id, the no-argument IsReady checks the SDK's default placement.
    /// </summary>
    public bool IsHaveAds(string adsId = null)
    {
        if (adsId != null)
        {
            return Advertisement.IsReady(adsId);
        }
        return Advertisement.IsReady();
    }

    /// <summary>
    /// The SDK calls this through _ShowAdsOption.resultCallback with Finished, Skipped or Failed.
    /// </summary>
    void OnAdsCallbackHandler(ShowResult result)
    {
        actionCallBack(result);
    }

}
