/*
 * Tracks one interstitial unit's load state from MoPubManager's static interstitial events, which
 * every unit shares, so each handler first checks the unit. A load event sets IsLoaded. A
 * dismissal runs Complete, which refetches or clears IsLoaded and then fires and drops the
 * one-shot OnComplete callback. Destroy must be called before an instance is dropped so its
 * handlers leave the static events.
 */
using UnityEngine;

namespace FenvaZo
{

    /// <summary>
    /// Wraps one interstitial ad unit. With CalvoVex.AutoFetch on, a new ad is requested at creation
    /// and after every dismissal, expiry and load failure.
    /// </summary>
    public class InterstitialAd
    {
        // Attributes
        // Is an ad loaded and waiting to be shown ?
        public bool IsLoaded { get; private set; }

        // AD EVENT CALLBACKS
        // Callback called when the ad has been completely shown or when it has failed to be shown.
        public System.Action OnComplete = null;
        public System.Action OnAdClicked = null;
        public System.Action OnAdLoaded = null;
        public System.Action OnAdFailed = null;

        // GLOBAL ATTRIBUTES
        private string _adUnit;

        // CONSTRUCTORS
        public InterstitialAd(string adUnit)
        {
            Debug.Log("Creating an interstitial for ad unit " + adUnit);
            _adUnit = adUnit;

            // The wrapper skips the plugin load if this unit string was already loaded for any ad
            // type.
            MoPubWrapper.loadInterstitialPluginsForAdUnits(_adUnit);
            RegisterEvents();

            if (CalvoVex.AutoFetch)
            {
                Fetch();
            }
        }

        // METHODS
        protected void Fetch()
        {
            Debug.Log("Fetching interstitial for ad unit " + _adUnit);
            // Reset before the request, so IsLoaded stays false until the matching load event
            // arrives.
            IsLoaded = false;
            MoPub.requestInterstitialAd(_adUnit, string.Empty);
        }

        public void Show()
        {
            Debug.Log("Displaying interstitial for ad unit " + _adUnit);
            // IsLoaded is not reset here. It stays true while the ad is on screen and changes only
            // when the dismissal runs Complete.
            MoPub.showInterstitialAd(_adUnit);
        }

        private void Complete()
        {
            // Fetch also sets IsLoaded to false, so both branches leave the ad unloaded before the
            // callback runs.
            if (CalvoVex.AutoFetch)
            {
                Fetch();
            }
            else
            {
                IsLoaded = false;
            }

            if (OnComplete != null)
                OnComplete();

            // Cleared after each completion, so callbacks added for one display never run for the
            // next.
            OnComplete = null;
        }

        public void Destroy()
        {
            Debug.Log("Destroying interstitial for ad unit " + _adUnit);
            UnregisterEvents();
            OnComplete = null;
            OnAdClicked = null;
            OnAdFailed = null;
            OnAdLoaded = null;
        }

        // INTERACTION WITH MOPUB
        private void RegisterEvents()
        {
            MoPubManager.onInterstitialLoadedEvent += OnMoPubLoadedEvent;
            MoPubManager.onInterstitialClickedEvent += OnMoPubClickedEvent;
            MoPubManager.onInterstitialDismissedEvent += OnMoPubClosedEvent;
            MoPubManager.onInterstitialExpiredEvent += OnMoPubExpiredEvent;
            MoPubManager.onInterstitialFailedEvent += OnMoPubFailedEvent;
        }

        private void UnregisterEvents()
        {
            MoPubManager.onInterstitialLoadedEvent -= OnMoPubLoadedEvent;
            MoPubManager.onInterstitialClickedEvent -= OnMoPubClickedEvent;
            MoPubManager.onInterstitialDismissedEvent -= OnMoPubClosedEvent;
            MoPubManager.onInterstitialExpiredEvent -= OnMoPubExpiredEvent;
            MoPubManager.onInterstitialFailedEvent -= OnMoPubFailedEvent;
        }

        private void OnMoPubLoadedEvent(string adUnit)
        {
            if (adUnit != _adUnit)
                return;
            Debug.Log("Interstitial ad loaded for ad unit " + _adUnit);
            IsLoaded = true;
            if (OnAdLoaded != null)
                OnAdLoaded();
        }

        private void OnMoPubClickedEvent(string adUnit)
        {
            if (adUnit != _adUnit)
                return;
            Debug.Log("Interstitial ad clicked for ad unit " + _adUnit);
            if (OnAdClicked != null)
                OnAdClicked();
        }

        private void OnMoPubClosedEvent(string adUnit)
        {
            if (adUnit != _adUnit)
                return;
            // Dismissal is the only path to Complete in this class, so OnComplete fires only once
            // the ad is closed.
            Debug.Log("Interstitial ad for ad unit " + _adUnit + " displayed succesfully.");
            Complete();
        }

        private void OnMoPubExpiredEvent(string adUnit)
        {
            if (adUnit != _adUnit)
                return;

            Debug.Log("Interstitial ad for ad unit " + _adUnit + " expired. Reloading ...");
            // Only Fetch resets IsLoaded, so this handler changes the flag only when AutoFetch is
            // on.
            if (CalvoVex.AutoFetch)
            {
                Fetch();
            }
        }

        private void OnMoPubFailedEvent(string errorMsg)
        {
            // Failure events carry an error message rather than a unit id, so the unit is matched
            // by substring. Any message that contains this unit's id is treated as its failure.
            if (!errorMsg.Contains(_adUnit))
                return;
            Debug.Log("Interstitial ad for ad unit " + _adUnit + " failed to load.");
            if (CalvoVex.AutoFetch)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable) // Network is not available
                {
                    Debug.Log("Network is not available, waiting 1 second before fetching another interstitial ...");
                    // When offline, the retry is delayed by one second instead of being requested
                    // again immediately.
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
    }
}
