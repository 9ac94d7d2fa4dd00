/*
 * Wraps one rewarded video unit and turns MoPubManager's static rewarded video events, filtered to
 * this unit, into a one-shot OnComplete(bool) callback. The first instance also runs the global
 * rewarded video setup once, guarded by a static flag. Reward, close and failed-to-play events
 * each end in Complete, which refetches when AutoFetch is on and then fires and clears OnComplete.
 */
using System;
using UnityEngine;

namespace FenvaZo
{

    public class RewardedVideoAd
    {
        // CALLBACKS

        // Callback called when the ad has been completely shown or when it has failed to be shown.
        public System.Action<bool> OnComplete = null; // true when the user should be rewarded
        public System.Action OnAdLoaded = null;
        public System.Action OnAdFailed = null;


        // GLOBAL ATTRIBUTES
        private static bool _rewardedVideoInitialized = false;
        private string _adUnit;
        /// <summary>
        /// Fallback load state, read by IsLoaded only when asking MoPub throws.
        /// </summary>
        protected bool _loaded = false;

        // CONSTRUCTORS
        public RewardedVideoAd(string adUnit)
        {
            if (!_rewardedVideoInitialized)
            {
                Debug.Log("Initializing global rewarded videos settings ...");
                MoPubWrapper.initializeRewardedVideo();
                _rewardedVideoInitialized = true;
            }

            Debug.Log("Creating an rewarded video for ad unit " + adUnit);
            _adUnit = adUnit;

            // The wrapper ignores a unit already loaded for any ad type, so recreating this
            // wrapper after Destroy does not load plugins twice.
            MoPubWrapper.loadRewardedVideoPluginsForAdUnits(_adUnit);
            RegisterEvents();

            if (CalvoVex.AutoFetch)
            {
                Fetch();
            }
        }

        // METHODS
        protected void Fetch()
        {
            Debug.Log("Fetching rewarded video for ad unit " + _adUnit);
            _loaded = false;
            // The result arrives later through the load or failure event, and _loaded stays false
            // until then.
            MoPub.requestRewardedVideo(_adUnit, null, null, 99999d, 99999d, null);
        }

        public void Show()
        {
            Debug.Log("Displaying rewarded video for ad unit " + _adUnit);
            MoPub.showRewardedVideo(_adUnit);
            // Cleared right after showing, so the fallback flag no longer reports an ad that is on
            // screen.
            _loaded = false;
        }

        private void Complete(bool complete)
        {
            if (CalvoVex.AutoFetch)
            {
                Fetch();
            }
            else
            {
                _loaded = false;
            }

            // The first Complete after a display delivers its bool and clears OnComplete. A later
            // Complete for the same display finds no callback.
            if (OnComplete != null)
                OnComplete(complete);

            OnComplete = null;
        }

        public bool IsLoaded()
        {
            // MoPub's own answer is preferred whenever the call succeeds.
            try
            {
                return MoPub.hasRewardedVideo(_adUnit);
            }
            catch (Exception)
            {
                return _loaded;
            }
        }

        public void Destroy()
        {
            Debug.Log("Destroying rewarded video for ad unit " + _adUnit);
            UnregisterEvents();
            OnComplete = null;
            OnAdLoaded = null;
            OnAdFailed = null;
        }


        // INTERACTION WITH MOPUB
        private void RegisterEvents()
        {
            MoPubManager.onRewardedVideoLoadedEvent += OnMoPubLoadedEvent;
            MoPubManager.onRewardedVideoFailedEvent += OnMoPubFailedEvent;
            MoPubManager.onRewardedVideoFailedToPlayEvent += OnMoPubFailedToPlayEvent;
            MoPubManager.onRewardedVideoExpiredEvent += OnMoPubExpiredEvent;
            MoPubManager.onRewardedVideoShownEvent += OnMoPubShownEvent;
            MoPubManager.onRewardedVideoClickedEvent += OnMoPubClickedEvent;
            MoPubManager.onRewardedVideoClosedEvent += OnMoPubClosedEvent;
            MoPubManager.onRewardedVideoLeavingApplicationEvent += OnMoPubLeavingApplicationEvent;
            MoPubManager.onRewardedVideoReceivedRewardEvent += OnMoPubReceivedRewardEvent;
        }

        private void UnregisterEvents()
        {
            MoPubManager.onRewardedVideoLoadedEvent -= OnMoPubLoadedEvent;
            MoPubManager.onRewardedVideoFailedEvent -= OnMoPubFailedEvent;
            MoPubManager.onRewardedVideoFailedToPlayEvent -= OnMoPubFailedToPlayEvent;
            MoPubManager.onRewardedVideoExpiredEvent -= OnMoPubExpiredEvent;
            MoPubManager.onRewardedVideoShownEvent -= OnMoPubShownEvent;
            MoPubManager.onRewardedVideoClickedEvent -= OnMoPubClickedEvent;
            MoPubManager.onRewardedVideoClosedEvent -= OnMoPubClosedEvent;
            MoPubManager.onRewardedVideoLeavingApplicationEvent -= OnMoPubLeavingApplicationEvent;
            MoPubManager.onRewardedVideoReceivedRewardEvent -= OnMoPubReceivedRewardEvent;
        }

        private void OnMoPubLoadedEvent(string adUnit)
        {
            if (adUnit != _adUnit)
                return;

            Debug.Log("Rewarded video ad loaded for ad unit " + _adUnit);
            _loaded = true;
            if (OnAdLoaded != null)
                OnAdLoaded();
        }

        private void OnMoPubFailedEvent(string errorMsg)
        {
            // Failure events carry a message instead of a unit id, so the unit is matched by
            // substring.
            if (!errorMsg.Contains(_adUnit))
                return;
            Debug.Log("Rewarded video ad for ad unit " + _adUnit + " failed to load.");
            if (CalvoVex.AutoFetch)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable) // Network is not available
                {
                    Debug.Log("Network is not available, waiting 1 second before fetching another rewarded video ...");
                    // When offline, the retry waits one second rather than requesting again
                    // immediately.
                    CyveBexBehaviour.InvokeAfter(Fetch, 1f);
                }
                else
                {
                    Fetch();
                }
            }

            if (OnAdFailed != null)
                OnAdFailed();
        }

        private void OnMoPubFailedToPlayEvent(string adUnit)
        {
            if (adUnit != _adUnit)
                return;

            Debug.Log("Rewarded video failed to play for ad unit " + _adUnit);
            // A video that cannot play still ends the display, reporting no reward.
            Complete(false);
        }

        private void OnMoPubExpiredEvent(string adUnit)
        {
            if (adUnit != _adUnit)
                return;

            Debug.Log("Rewarded video expired for ad unit " + _adUnit);
            if (CalvoVex.AutoFetch)
            {
                Fetch();
            }
        }

        private void OnMoPubShownEvent(string adUnit)
        {
            if (adUnit != _adUnit)
                return;

            Debug.Log("Displayed rewarded video for ad unit " + _adUnit);
        }

        private void OnMoPubClickedEvent(string adUnit)
        {
            if (adUnit != _adUnit)
                return;

            Debug.Log("Clicked on rewarded video ad for ad unit " + _adUnit);
        }

        private void OnMoPubClosedEvent(string adUnit)
        {
            if (adUnit != _adUnit)
                return;

            Debug.Log("Rewarded video closed for ad unit " + _adUnit);
            // Example: if the reward event arrives before the close event, Complete(true) delivers
            // true and clears OnComplete, and this Complete(false) then finds no callback. If the
            // close comes first, the caller gets false. Each call still refetches when AutoFetch
            // is on.
            Complete(false);
        }

        private void OnMoPubLeavingApplicationEvent(string adUnit)
        {
            if (adUnit != _adUnit)
                return;

            Debug.Log("Leaving application for rewarded video (ad unit : " + _adUnit + ")");
        }

        private void OnMoPubReceivedRewardEvent(MoPubManager.RewardedVideoData data)
        {
            // Reward events carry a data object, so the unit is compared through its adUnitId
            // field.
            if (data.adUnitId != _adUnit)
                return;

            Debug.Log("Rewarded video ad complete for ad unit " + _adUnit);
            Complete(true);
        }
    }
}
