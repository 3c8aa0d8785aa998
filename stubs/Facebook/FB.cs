// Stand-in for the Facebook SDK (Facebook.Unity): sign-in as the user named by the setting
// FB_USER (default "Player"); the access token names that user for the GameSparks stand-in.
// The signed-in user is kept in the data folder, and FB.Init brings it back at the next launch.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
    }

    public interface ILoginResult : IResult { }

    public class AccessToken
    {
        const string Prefix = "fb-token:";
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; }
        internal AccessToken(string user) { TokenString = Prefix + user; }

        internal static string UserOf(string token)
        {
            return token != null && token.StartsWith(Prefix) && token.Length > Prefix.Length ? token.Substring(Prefix.Length) : null;
        }
        internal static string IdOf(string user) { return "fb-" + user.ToLowerInvariant(); }
        internal static bool GaveOut(string id) { return id.Length > 3 && id == IdOf(id.Substring(3)); }
    }

    public static class FB
    {
        static bool failNext;
        static string UserFile { get { return Path.Combine(Application.persistentDataPath, "facebook.user"); } }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>For a test only: the next login fails.</summary>
        public static void FailNextLogin() { failNext = true; }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            if (File.Exists(UserFile)) AccessToken.CurrentAccessToken = new AccessToken(File.ReadAllText(UserFile));
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// Only writes a debug line; the Facebook SDK also logs an app activation event.
        /// </summary>
        public static void ActivateApp() { Debug.Log("FB: app activated"); }

        /// <summary>
        /// The permissions are ignored and no dialog is shown, unlike the SDK, which asks the user
        /// to grant those read permissions.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            bool fail = failNext;
            failNext = false;
            string user = Environment.GetEnvironmentVariable("FB_USER");
            if (string.IsNullOrEmpty(user)) user = "Player";
            Engine.Later(() =>
            {
                if (!fail)
                {
                    AccessToken.CurrentAccessToken = new AccessToken(user);
                    File.WriteAllText(UserFile, user);
                }
                callback(new LoginResult(fail ? "Login cancelled" : null));
            });
        }

        internal static void Reset()
        {
            failNext = false;
            AccessToken.CurrentAccessToken = null;
        }

        class LoginResult : ILoginResult
        {
            public string Error { get; }
            public LoginResult(string error) { Error = error; }
        }

        public static class Mobile
        {
            /// <summary>
            /// Only writes a debug line and never calls the callback, unlike the SDK, which reports
            /// the dialog's result through the callback.
            /// </summary>
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IResult> callback = null)
            {
                Debug.Log("FB.Mobile.AppInvite: link " + appLinkUrl + ", preview " + previewImageUrl);
            }
        }
    }
}
