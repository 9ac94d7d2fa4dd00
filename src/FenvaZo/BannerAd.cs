/*
 * Wraps one banner ad unit. The constructor loads plugins for the unit and subscribes to
 * MoPubManager's static banner events. Show and Hide create and tear down the native banner, and
 * Destroy hides it, unsubscribes and drops every callback. The events are shared by all ad units,
 * so each handler ignores events whose ad unit differs from its own.
 */
using UnityEngine;

namespace FenvaZo
{

    public class BannerAd
    {
        // AD EVENT CALLBACKS
        public System.Action OnAdShown;
        public System.Action OnAdClicked = null;
        public System.Action OnAdFailed = null;

        // GLOBAL ATTRIBUTES
        protected string _adUnit;

        // CONSTRUCTORS
        public BannerAd(string adUnit)
        {
            Debug.Log("Creating banner for ad unit " + adUnit);
            _adUnit = adUnit;

            // The wrapper keeps a list of units it has already loaded, so creating a banner again
            // for the same unit skips the plugin load.
            MoPubWrapper.loadBannerPluginsForAdUnits(_adUnit);
            RegisterEvents();
        }

        // METHODS
        public void Show()
        {
            Debug.Log("Showing banner for ad unit " + _adUnit);
            // Hide destroys the native banner, so each Show has to create it again before making
            // it visible.
            MoPub.createBanner(_adUnit, MoPubAdPosition.BottomCenter);
            MoPub.showBanner(_adUnit, true);
        }

        public void Hide()
        {
            Debug.Log("Hiding banner for ad unit " + _adUnit);
            MoPub.showBanner(_adUnit, false);
            MoPub.destroyBanner(_adUnit);
        }

        public void Destroy()
        {
            Hide();

            Debug.Log("Destroying banner for ad unit " + _adUnit);
            UnregisterEvents();

            OnAdShown = null;
            OnAdClicked = null;
            OnAdFailed = null;
        }

        // INTERACTION WITH MOPUB
        private void RegisterEvents()
        {
            MoPubManager.onAdLoadedEvent += OnMoPubAdLoaded;
            MoPubManager.onAdFailedEvent += OnMoPubAdFailed;
            MoPubManager.onAdClickedEvent += OnMoPubAdClicked;
        }

        private void UnregisterEvents()
        {
            MoPubManager.onAdLoadedEvent -= OnMoPubAdLoaded;
            MoPubManager.onAdFailedEvent -= OnMoPubAdFailed;
            MoPubManager.onAdClickedEvent -= OnMoPubAdClicked;
        }

        private void OnMoPubAdFailed(string adUnit)
        {
            if (adUnit != _adUnit)
                return;
            Debug.Log("Banner ad failed: " + adUnit);
            OnAdFailed?.Invoke();
        }

        private void OnMoPubAdLoaded(string adUnit)
        {
            if (adUnit != _adUnit)
                return;
            Debug.Log("Banner ad loaded");
            OnAdShown?.Invoke();
            // OnAdShown is cleared after a load, so callbacks added through ShowBanner before that
            // load run once, and later loads reach only callbacks added since.
            OnAdShown = null;
        }

        private void OnMoPubAdClicked(string adUnit)
        {
            if (adUnit != _adUnit)
                return;
            Debug.Log("Banner ad clicked.");
            OnAdClicked?.Invoke();
        }
    }
}
