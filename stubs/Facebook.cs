// Stand-in for the Facebook SDK for Unity (Facebook.Unity and the base of its example menus; a
// sign-in service, not rebuilt here): it answers as a phone on which no Facebook user is logged in,
// and prints the app events that it is handed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<in T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
    }

    public interface IAppLinkResult : IResult
    {
    }

    public interface IAccessTokenRefreshResult : IResult
    {
    }

    class Result : IAppLinkResult, IAccessTokenRefreshResult
    {
        public string Error { get; init; }
        public string RawResult { get; init; }
    }

    public static class Constants
    {
        public static bool IsMobile => true;
    }

    public static class AppEventName
    {
        public const string UnlockedAchievement = "unlocked_achievement";
    }

    public static class AppEventParameterName
    {
        public const string Description = "description";
    }

    public static class FB
    {
        /// <summary>
        /// A placeholder, as the game's other service ids are.
        /// </summary>
        public static string AppId => "YOUR_FACEBOOK_APP_ID";

        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
        {
            Debug.Log("App event " + logEvent + ", value " + (valueToSum?.ToString() ?? "none") + ", " + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)));
        }

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback) => callback(new Result { RawResult = "No app link" });

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback) => callback(new Result { Error = "No user is logged in" });

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback) => callback(new Result { RawResult = "No deferred app link" });
        }
    }
}

namespace Facebook.Unity.Example
{
    /// <summary>
    /// A menu drawn with IMGUI: its buttons are GetGui's.
    /// </summary>
    public abstract class MenuBase : MonoBehaviour
    {
        protected string Status { get; set; }

        protected abstract void GetGui();

        void OnGUI() => GetGui();

        protected bool Button(string label) => GUILayout.Button(label);

        protected void HandleResult(IResult result)
        {
            Status = result.Error ?? result.RawResult;
            LogView.AddLog((result.Error != null ? "Error Response: " : "Success Response: ") + Status);
        }
    }

    public static class LogView
    {
        public static void AddLog(string log) => Debug.Log(log);
    }
}
