/*
 * Static entry point of the ad module. It keeps at most one banner, one interstitial and one
 * rewarded video wrapper, plus the interstitial display conditions. Init must run first: it
 * creates the default conditions, forces MoPubManager's static constructor to run and starts the
 * Android AdZoneInit bridge. SetAdUnit then replaces the wrapper for a type, destroying the old
 * one. The Show methods check that a wrapper exists and is loaded before showing it; otherwise the
 * caller's callback runs at once, with false for rewarded videos.
 */
using System;
using UnityEngine;

namespace FenvaZo
{

    // The main class of the ad module.
    internal static class CalvoVex
    {
        /// <summary>
        /// Read by the interstitial and rewarded video wrappers. When true, they request an ad on
        /// creation, after completion, on expiry and after load failures.
        /// </summary>
        public static bool AutoFetch = true;

        // GLOBAL ATTRIBUTES
        // AD UNITS
        private static BannerAd _bannerAd;
        private static InterstitialAd _interstitialAd;
        private static RewardedVideoAd _rewardedVideoAd;

        /// <summary>
        /// Created in Init and replaced by SetInterstitialAdsDisplayConditions. ShowInterstitial,
        /// ShowRewardedVideo and OnGamePlayed all dereference it, so they need Init to have run.
        /// </summary>
        private static InterstitialAdDisplayConditions _interstitialAdDisplayConditions;

        public static void Init()
        {
            Debug.Log("Initializing Ads ...");

            _interstitialAdDisplayConditions = new InterstitialAdDisplayConditions();
            Debug.Log("Interstitial ads display conditions set to : " + _interstitialAdDisplayConditions);

            // Initialize MoPub
            Debug.Log("Initializing Mopub and ad networks ...");
            MoPubWrapper.InitializeMoPubManager();

            AdZoneInit.Initialize();
        }

        /**
        * Sets the unit id for a given ad type. If the ad unit is not empty, an ad of the given type will be fetched.
        */

        public static void SetAdUnit(AdUnitType adUnitType, string adUnit)
        {
            switch (adUnitType)
            {
                case AdUnitType.Banner:
                    UpdateBannerAdUnit(adUnit);
                    break;
                case AdUnitType.Interstitial:
                    UpdateInterstitialAdUnit(adUnit);
                    break;
                // Any type other than Banner and Interstitial falls through to the rewarded video
                // unit.
                default:
                    UpdateRewardedVideoAdUnit(adUnit);
                    break;
            }
        }

        // Config methods
        public static void SetInterstitialAdsDisplayConditions(int delayInSecondsBeforeFirstInterstitialAd, int delayInSecondsBetweenInterstitialAds, int maxGamesBetweenInterstitialAds)
        {
            Debug.Log("Setting interstitial ad display conditions to : "
                + delayInSecondsBeforeFirstInterstitialAd + "s before the first interstitial, "
                + delayInSecondsBetweenInterstitialAds + "s OR " + maxGamesBetweenInterstitialAds + " max games between two interstitial ads.");

            // The whole object is replaced, so whatever the previous conditions object had tracked
            // is no longer consulted.
            _interstitialAdDisplayConditions = new InterstitialAdDisplayConditions(delayInSecondsBeforeFirstInterstitialAd, delayInSecondsBetweenInterstitialAds, maxGamesBetweenInterstitialAds);
        }

        /**
        * Loads and shows a banner ad.
        */
        public static void ShowBanner(Action onBannerDisplayed)
        {
            if (_bannerAd == null)
                return;

            Debug.Log("Showing banner ...");
            // Adds to the banner's shown callback, which BannerAd invokes and clears on the next
            // load event for this unit. Several calls made before one load are each invoked once.
            _bannerAd.OnAdShown += onBannerDisplayed;
            _bannerAd.Show();
        }


        /**
        * Hides the banner ad.
        */
        public static void HideBanner()
        {
            if (_bannerAd == null)
                return;

            Debug.Log("Hiding banner ...");
            _bannerAd.Hide();
        }


        /**
         * Returns a value indicating whether the interstitial is available or not.
         */
        internal static bool IsInterstitialAvailable()
        {
            // IsLoaded stays true from the load event until the ad is dismissed, so this also
            // reports true while the interstitial is on screen.
            return _interstitialAd != null && _interstitialAd.IsLoaded;
        }


        public static void ShowInterstitial(Action onComplete)
        {
            if (_interstitialAd == null)
            {
                Debug.Log("No registered interstitial ad unit.");
            }
            else
            if (!_interstitialAd.IsLoaded)
            {
                Debug.Log("Interstitial ad is not loaded yet.");
            }
            else if (!_interstitialAdDisplayConditions.AreConditionsMet()) // Interstitial ad display conditions checking
            {
                Debug.Log("Interstitial ad display conditions not met.");
            }
            else
            {
                Debug.Log("Displaying an interstitial ad ...");
                // The conditions handler is added before the caller's callback, so it runs first
                // when the interstitial completes. Both are dropped after that single completion.
                _interstitialAd.OnComplete += _interstitialAdDisplayConditions.InterstitialDisplayed;
                if (onComplete != null)
                    _interstitialAd.OnComplete += onComplete;
                QuanoLia.OnFsShown();
                _interstitialAd.Show();
                return;
            }

            // If ads failed to display, just immediately invoke the callback (this could be problematic, be careful)
            if (onComplete != null)
                onComplete();
        }

        /**
         * Returns a value indicating whether the rewarded video is available or not.
         */
        public static bool IsRewardedVideoAvailable()
        {
            // The wrapper queries MoPub directly and falls back to its own flag only if that query
            // throws.
            return _rewardedVideoAd != null && _rewardedVideoAd.IsLoaded();
        }

        public static void ShowRewardedVideo(Action<bool> onComplete)
        {
            if (_rewardedVideoAd == null)
            {
                Debug.Log("No registered rewarded video ad unit.");
            }
            else
            if (!_rewardedVideoAd.IsLoaded())
            {
                Debug.Log("Rewarded video ad is not loaded yet.");
            }
            else
            {
                Debug.Log("Displaying a rewarded video ad ...");
                // The conditions object is subscribed to rewarded video completion too, so it
                // receives the same bool the caller gets.
                _rewardedVideoAd.OnComplete += _interstitialAdDisplayConditions.RewardedVideoDisplayed;
                if (onComplete != null)
                    _rewardedVideoAd.OnComplete += onComplete;
                QuanoLia.OnRvShown();
                _rewardedVideoAd.Show();
                return;
            }

            // If ads failed to display, just immediately invoke the callback (this could be problematic, be careful)
            if (onComplete != null)
                onComplete(false);
        }

        public static void OnGamePlayed()
        {
            // Forwards each finished game to the conditions object that ShowInterstitial consults.
            _interstitialAdDisplayConditions.GamePlayed();
        }


        // PRIVATE METHODS
        private static void UpdateBannerAdUnit(string adUnit)
        {
            // Destroying first unsubscribes the old wrapper from MoPubManager's static events.
            // Without it, the old instance would keep reacting to its unit's events.
            if (_bannerAd != null)
            {
                _bannerAd.Destroy();
                _bannerAd = null;
            }

            // A null or empty unit leaves the slot empty, which is how an ad type is switched off.
            if (string.IsNullOrEmpty(adUnit))
            {
                Debug.Log("Banner ad unit is empty, no banners will be fetched or displayed.");
                return;
            }

            _bannerAd = new BannerAd(adUnit);
        }


        private static void UpdateInterstitialAdUnit(string adUnit)
        {
            if (_interstitialAd != null)
            {
                _interstitialAd.Destroy();
                _interstitialAd = null;
            }

            if (string.IsNullOrEmpty(adUnit))
            {
                Debug.Log("Interstitial ad unit is empty, no interstitial ad will be fetched or displayed.");
                return;
            }

            // Constructing the wrapper requests the first ad right away when AutoFetch is on.
            _interstitialAd = new InterstitialAd(adUnit);
        }


        private static void UpdateRewardedVideoAdUnit(string adUnit)
        {
            if (_rewardedVideoAd != null)
            {
                _rewardedVideoAd.Destroy();
                _rewardedVideoAd = null;
            }

            if (string.IsNullOrEmpty(adUnit))
            {
                Debug.Log("Rewarded video ad unit is empty, no rewarded video ad will be fetched or displayed.");
                return;
            }

            // The first rewarded video wrapper ever created also runs the one-time global rewarded
            // video initialization.
            _rewardedVideoAd = new RewardedVideoAd(adUnit);
        }
    }
}
