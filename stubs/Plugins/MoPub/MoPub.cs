// Stand-in for the MoPub ad network SDK: requested ads load at once, shown ads complete, a rewarded video rewards
// (unless a test closes the next one early).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MoPubAdPosition { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

public class MoPubMediationSetting : Dictionary<string, object> { }

public class MoPubManager
{
    public class RewardedVideoData
    {
        public string adUnitId;
        public string label;
        public float amount;
    }

    public static event Action<string> onAdLoadedEvent, onAdFailedEvent, onAdClickedEvent;
    public static event Action<string> onInterstitialLoadedEvent, onInterstitialFailedEvent, onInterstitialDismissedEvent,
        onInterstitialExpiredEvent, onInterstitialShownEvent, onInterstitialClickedEvent;
    public static event Action<string> onRewardedVideoLoadedEvent, onRewardedVideoFailedEvent, onRewardedVideoExpiredEvent,
        onRewardedVideoShownEvent, onRewardedVideoClickedEvent, onRewardedVideoFailedToPlayEvent, onRewardedVideoClosedEvent,
        onRewardedVideoLeavingApplicationEvent;
    public static event Action<RewardedVideoData> onRewardedVideoReceivedRewardEvent;

    internal static void BannerLoaded(string unit) => onAdLoadedEvent?.Invoke(unit);
    internal static void InterstitialLoaded(string unit) => onInterstitialLoadedEvent?.Invoke(unit);
    /// <summary>
    /// The dismissed event follows the shown event at once; the real SDK raises it only when the
    /// player closes the interstitial.
    /// </summary>
    internal static void InterstitialShown(string unit) { onInterstitialShownEvent?.Invoke(unit); onInterstitialDismissedEvent?.Invoke(unit); }
    internal static void RewardedLoaded(string unit) => onRewardedVideoLoadedEvent?.Invoke(unit);
    internal static void RewardedShown(string unit, bool rewarded)
    {
        onRewardedVideoShownEvent?.Invoke(unit);
        // The label and amount are fixed here; the real SDK takes the reward from the ad unit's
        // setup.
        if (rewarded) onRewardedVideoReceivedRewardEvent?.Invoke(new RewardedVideoData { adUnitId = unit, label = "reward", amount = 1 });
        onRewardedVideoClosedEvent?.Invoke(unit);
    }
}

public static class MoPub
{
    static readonly HashSet<string> loadedInterstitials = new HashSet<string>(), loadedRewarded = new HashSet<string>(), banners = new HashSet<string>();

    /// <summary>Whether a banner is on screen.</summary>
    public static bool bannerShown { get; private set; }

    static bool closeNextRewardedVideoEarly;

    /// <summary>A test's call: the next rewarded video is closed before its end and gives no reward.</summary>
    public static void CloseNextRewardedVideoEarly() => closeNextRewardedVideoEarly = true;

    /// <summary>
    /// These four bodies are empty; in the real SDK they load the mediation network plugins and set
    /// up rewarded video.
    /// </summary>
    public static void loadBannerPluginsForAdUnits(string[] units) { }
    public static void loadInterstitialPluginsForAdUnits(string[] units) { }
    public static void loadRewardedVideoPluginsForAdUnits(string[] units) { }
    public static void initializeRewardedVideo() { }

    public static void createBanner(string adUnitId, MoPubAdPosition position)
    {
        banners.Add(adUnitId);
        MoPubManager.BannerLoaded(adUnitId);
    }

    public static void showBanner(string adUnitId, bool shouldShow)
    {
        if (!banners.Contains(adUnitId) || bannerShown == shouldShow) return;
        bannerShown = shouldShow;
        StandIn.Record(shouldShow ? "ad shown: banner" : "ad hidden: banner");
    }

    public static void destroyBanner(string adUnitId) { showBanner(adUnitId, false); banners.Remove(adUnitId); }

    public static void requestInterstitialAd(string adUnitId, string keywords = "")
    {
        loadedInterstitials.Add(adUnitId);
        MoPubManager.InterstitialLoaded(adUnitId);
    }

    public static void showInterstitialAd(string adUnitId)
    {
        if (!loadedInterstitials.Remove(adUnitId)) return;
        StandIn.Record("ad shown: interstitial");
        MoPubManager.InterstitialShown(adUnitId);
    }

    public static void requestRewardedVideo(string adUnitId, List<MoPubMediationSetting> mediationSettings = null, string keywords = null,
        double latitude = 99999, double longitude = 99999, string customerId = null)
    {
        loadedRewarded.Add(adUnitId);
        MoPubManager.RewardedLoaded(adUnitId);
    }

    public static bool hasRewardedVideo(string adUnitId) => loadedRewarded.Contains(adUnitId);

    public static void showRewardedVideo(string adUnitId)
    {
        if (!loadedRewarded.Remove(adUnitId)) return;
        bool early = closeNextRewardedVideoEarly;
        closeNextRewardedVideoEarly = false;
        StandIn.Record("ad shown: rewarded video, " + (early ? "closed before the end" : "watched to the end"));
        MoPubManager.RewardedShown(adUnitId, !early);
    }
}
