// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in service. It answers from this machine:
// FB.Init reports initialised next frame; a log-in logs in the local account named by the
// environment variable FACEBOOK_ACCOUNT (token "facebook-token:<account>", user id <account>),
// or answers Cancelled when no account is set. Callbacks arrive next frame on the loop's thread.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            EngineLoop.Post(() =>
            {
                IsInitialized = true;
                onInitComplete?.Invoke();
            });
        }

        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            string account = Environment.GetEnvironmentVariable("FACEBOOK_ACCOUNT");
            EngineLoop.Post(() =>
            {
                var result = new LoginResult();
                if (string.IsNullOrEmpty(account))
                {
                    result.Cancelled = true;
                }
                else
                {
                    AccessToken.CurrentAccessToken = new AccessToken("facebook-token:" + account, account);
                    IsLoggedIn = true;
                }
                callback?.Invoke(result);
            });
        }

        class LoginResult : ILoginResult
        {
            public bool Cancelled { get; set; }
            public string Error { get; set; }
        }
    }

    public interface ILoginResult
    {
        bool Cancelled { get; }
        string Error { get; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; }
        public string UserId { get; }

        internal AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }
    }

    public static class Utilities
    {
        // Whole seconds from 1970-01-01 UTC to the given time (a local or unspecified time is taken as local).
        public static long TotalSeconds(DateTime dateTime)
        {
            return (long)(dateTime.ToUniversalTime() - DateTime.UnixEpoch).TotalSeconds;
        }
    }
}
