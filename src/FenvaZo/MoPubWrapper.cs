using System.Collections.Generic;
using UnityEngine;

namespace FenvaZo
{

    /// <summary>
    /// Records which ad units have had their plugins loaded, so each unit's plugins are loaded at
    /// most once per process.
    /// </summary>
    public static class MoPubWrapper
    {
        /// <summary>
        /// One list shared by all ad types. A unit already loaded as a banner is skipped when later
        /// loaded as an interstitial or rewarded video.
        /// </summary>
        private static List<string> _loadedAdUnits = new List<string>();

        /**
         * Calls the load plugins function unless the ad unit has already been loaded.
         */
        public static void loadBannerPluginsForAdUnits(string adUnit)
        {
            if (containsAdUnit(adUnit))
            {
                Debug.LogWarning(string.Format("Ad unit for banner {0} has already been loaded.", adUnit));
                return;
            }
            MoPub.loadBannerPluginsForAdUnits(new string[] { adUnit });
            // Recorded only after the MoPub call returns. If that call throws, the unit stays
            // unrecorded and a later call tries again.
            _loadedAdUnits.Add(adUnit);
        }

        /**
         * Calls the load plugins function unless the ad unit has already been loaded.
         */
        public static void loadInterstitialPluginsForAdUnits(string adUnit)
        {
            if (containsAdUnit(adUnit))
            {
                Debug.LogWarning(string.Format("Ad unit for interstitial {0} has already been loaded.", adUnit));
                return;
            }
            MoPub.loadInterstitialPluginsForAdUnits(new string[] { adUnit });
            _loadedAdUnits.Add(adUnit);
        }


        /**
         * Calls the load plugins function unless the ad unit has already been loaded.
         */
        public static void loadRewardedVideoPluginsForAdUnits(string adUnit)
        {
            if (containsAdUnit(adUnit))
            {
                Debug.LogWarning(string.Format("Ad unit for rewarded video {0} has already been loaded.", adUnit));
                return;
            }
            MoPub.loadRewardedVideoPluginsForAdUnits(new string[] { adUnit });
            _loadedAdUnits.Add(adUnit);
        }

        /**
        * This instanciate the MoPubManager.
        */
        public static void InitializeMoPubManager()
        {
            // Forces MoPubManager's static constructor to run now rather than on first access. The
            // runtime runs it at most once.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MoPubManager).TypeHandle);
        }

        /**
         * Needed to get properly get callback for rewarded videos.
         * Should only be called once.
         */
        public static void initializeRewardedVideo()
        {
            // RewardedVideoAd calls this once per process, guarded by its static flag.
            MoPub.initializeRewardedVideo();
        }

        /**
         * Check if a given ad unit has already been loaded.
         */
        private static bool containsAdUnit(string adUnit)
        {
            return _loadedAdUnits.Contains(adUnit);
        }

    }
}
