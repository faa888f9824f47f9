/*
 * Holds app-wide settings: a portal base address taken from EVSATRA_BASE_URL or a built-in
 * fallback, mobile page URLs derived from it, storage keys, a per-platform client id and a media
 * limit.
 */
using System;

namespace EvsaTra.Config
{
    public static class AppConstants
    {
        // EVSATRA_BASE_URL points the app at another portal, such as the local replacement.
        public static readonly string EvsaTraBaseUrl = Environment.GetEnvironmentVariable("EVSATRA_BASE_URL") ?? "https://www.trainingportal.example";
        /// <summary>
        /// A new Uri is built on each access, so a malformed base address throws UriFormatException
        /// here rather than when the app starts.
        /// </summary>
        public static Uri EvsaTraBaseUri => new Uri(EvsaTraBaseUrl);

        /// <summary>
        /// Every platform other than Android gets the iOS client id.
        /// </summary>
        public static readonly string ClientId = Xamarin.Forms.Device.RuntimePlatform == "Android" ? "XamarinFormsAndroidApp" : "XamarinFormsiOSApp";

        public const int MaxMediaPerActivity = 10;

        public const string AppStatePreferencesKey = "de.talvozo.evsatra_APPSTATE";

        public const string LoginTokenKey = "evsatra_login_token";

        public const string EvsaTraWebViewCookieStoreKey = "evsatra_login_cookie";

        public const string DashboardPath = "/Dashboard/Mobile";

        const string TrainingPath = "/Training/Mobile";

        const string ActivityPath = "/Activities/Mobile";

        const string NewsfeedPath = "/Activities/Mobile?acid=";

        /// <summary>
        /// Each path starts with a slash, so it replaces any path already in the base address
        /// instead of being appended to it.
        /// </summary>
        public static string DashboardWebViewUrl => new Uri(EvsaTraBaseUri, DashboardPath).ToString();

        public static string TrainingWebViewUrl => new Uri(EvsaTraBaseUri, TrainingPath).ToString();

        public static string ActivitiesWebViewUrl => new Uri(EvsaTraBaseUri, ActivityPath).ToString();

        public static string NewsfeedItemWebViewUrl => new Uri(EvsaTraBaseUri, NewsfeedPath).ToString();

        public const string SeqServerUrl = "https://seq.trainingportal.example/";

        public const string SeqToken = "<SEQ_API_KEY>";
    }
}
