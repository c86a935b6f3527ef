/*
 * Wraps the Facebook SDK for Unity in a component reached through a static Instance. Awake either
 * initializes the SDK, and InitCallback activates the app once that succeeds, or activates the app
 * at once if the SDK is already initialized. LoginFacebook stores one caller callback and requests
 * the read permissions. AuthCallback then saves the token string and reports true or false to that
 * callback, and a newer login replaces the stored callback.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;

public class FacebookManagerController : MonoBehaviour
{

    public static FacebookManagerController Instance;
    public string AccessToken { get; private set; }
    private System.Action<bool> _LoginCallbackMethod;
    void Awake()
    {
        // Only the first instance to wake sets Instance and touches the SDK. A later copy leaves
        // Instance unchanged and does nothing else.
        if (Instance == null)
        {
            Instance = this;
            if (!FB.IsInitialized)
                // Initialize the Facebook SDK
                FB.Init(InitCallback, OnHideUnity);
            else
                // Already initialized, signal an app activation App Event
                FB.ActivateApp();
        }
    }
    public void SetLoginCallback(System.Action<bool> callback)
    {
        if (_LoginCallbackMethod != null)
        {
            _LoginCallbackMethod = null;
        }
        _LoginCallbackMethod = callback;
    }
    public bool IsLoggedIn()
    {
        return FB.IsLoggedIn;
    }
    public void LoginFacebook(System.Action<bool> callback)
    {
        SetLoginCallback(callback);

        var perms = new List<string>() { "public_profile", "email" };
        FB.LogInWithReadPermissions(perms, AuthCallback);
    }

    void AuthCallback(ILoginResult result)
    {
        // Success is read from FB.IsLoggedIn after the attempt, not from the result, so any
        // attempt that ends without a session reports false.
        if (FB.IsLoggedIn)
        {
            // AccessToken class will have session details
            var aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
            // Print current access token's User ID
            AccessToken = aToken.TokenString;
            UnityEngine.Debug.Log("<>===### " + aToken.UserId);
            _LoginCallbackMethod.Invoke(true);

        }
        else
        {
            UnityEngine.Debug.Log("<>==### User cancelled login");
            _LoginCallbackMethod.Invoke(false);
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            UnityEngine.Debug.Log("<>=### Failed to Initialize the Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
    }
}
