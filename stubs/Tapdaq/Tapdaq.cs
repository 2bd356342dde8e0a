// Stand-in for the Tapdaq ad SDK: the config loads when credentials are set, ads load and are
// shown (printed) by type and tag, and a shown rewarded video is validated as watched to the end.
// Nothing here touches the "removead" purchase flag.
using System;
using System.Collections.Generic;

namespace Tapdaq
{
    public enum TDBannerPosition { TOP, BOTTOM }
    public enum TDMBannerSize { STANDARD }

    public class TDAdEvent { public string adType, tag; }
    public class TDAdError { public string message; }
    public class TDVideoReward { public bool RewardValid; }

    public class TDSettings
    {
        static TDSettings instance;
        public string android_applicationID, android_clientKey;
        public bool autoReloadAds;
        public static TDSettings getInstance() => instance ??= new TDSettings();
    }

    public static class TDCallbacks
    {
        public static event Action TapdaqConfigLoaded;
        public static event Action<TDAdError> TapdaqConfigFailedToLoad;
        public static event Action<TDAdEvent> AdAvailable;
        public static event Action<TDVideoReward> RewardVideoValidated;

        internal static void ConfigLoaded() => TapdaqConfigLoaded?.Invoke();
        internal static void ConfigFailed(TDAdError error) => TapdaqConfigFailedToLoad?.Invoke(error);
        internal static void Available(TDAdEvent e) => AdAvailable?.Invoke(e);
        internal static void Validated(TDVideoReward reward) => RewardVideoValidated?.Invoke(reward);
    }

    public static class AdManager
    {
        static bool configured;
        static HashSet<string> ready = new HashSet<string>();
        /// <summary>Where the banner shows, or null while hidden.</summary>
        public static TDBannerPosition? banner;

        public static void Init()
        {
            var settings = TDSettings.getInstance();
            // The config is settled at once, from whether both credentials are set, and its
            // callback fires inside Init. The real SDK fetches the config over the network and
            // reports later.
            configured = !string.IsNullOrEmpty(settings.android_applicationID) && !string.IsNullOrEmpty(settings.android_clientKey);
            if (configured) TDCallbacks.ConfigLoaded();
            else TDCallbacks.ConfigFailed(new TDAdError { message = "no application ID or client key" });
        }

        static void Load(string adType, string tag)
        {
            if (!configured) return;
            ready.Add(adType + ":" + tag);
            // An ad becomes ready and announced within the load call itself, with no network fetch
            // and no load failure, unlike the real SDK.
            TDCallbacks.Available(new TDAdEvent { adType = adType, tag = tag });
        }

        static bool Show(string adType, string tag)
        {
            if (!ready.Remove(adType + ":" + tag)) return false;
            Console.WriteLine($"[Tapdaq] showing {adType} ({tag})");
            if (TDSettings.getInstance().autoReloadAds) Load(adType, tag);
            return true;
        }

        public static void LoadInterstitial(string tag) => Load("STATIC_INTERSTITIAL", tag);
        public static void LoadVideo(string tag) => Load("VIDEO_INTERSTITIAL", tag);
        public static void LoadRewardedVideo(string tag) => Load("REWARD_AD", tag);
        public static void RequestBanner(TDMBannerSize size) => Load("BANNER", size.ToString());

        public static bool IsInterstitialReady(string tag) => ready.Contains("STATIC_INTERSTITIAL:" + tag);
        public static bool IsVideoReady(string tag) => ready.Contains("VIDEO_INTERSTITIAL:" + tag);
        public static bool IsRewardedVideoReady(string tag) => ready.Contains("REWARD_AD:" + tag);

        public static void ShowInterstitial(string tag) => Show("STATIC_INTERSTITIAL", tag);
        public static void ShowVideo(string tag) => Show("VIDEO_INTERSTITIAL", tag);

        public static void ShowRewardVideo(string tag)
        {
            if (Show("REWARD_AD", tag)) TDCallbacks.Validated(new TDVideoReward { RewardValid = true });
        }

        public static void ShowBanner(TDBannerPosition position)
        {
            if (!ready.Contains("BANNER:STANDARD")) return;
            banner = position;
            Console.WriteLine($"[Tapdaq] banner at {position}");
        }

        public static void HideBanner()
        {
            banner = null;
            Console.WriteLine("[Tapdaq] banner hidden");
        }

        public static void OnApplicationPause(bool isPaused) => Console.WriteLine($"[Tapdaq] paused: {isPaused}");
    }
}
