/*
 * Static front for in-app purchases. The app registers a purchase delegate, then Init hands the
 * product descriptors to a StoreListener, whose store callbacks come back here and are forwarded
 * to the delegate. SetPurchaseDelegate must come before Init. Init must run before buying,
 * restoring or asking for prices, since the listener and the product list are only set there.
 * Completed purchases that were not restored are also sent to analytics, with the USD price taken
 * from the descriptors.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace FenvaZo
{
    internal class DalmevanIAP
    {
        private static IPurchaseDelegate _purchaseDelegate;
        private static ProductDescriptor[] _products;
        private static StoreListener _storeListener;

        public static void SetPurchaseDelegate(IPurchaseDelegate purchaseDelegate)
        {
            _purchaseDelegate = purchaseDelegate;
        }

        public static void Init(ProductDescriptor[] products)
        {
            // Null or empty input returns quietly and creates no listener.
            if (products == null || products.Length == 0)
                return;

            if (_purchaseDelegate == null)
                throw new Exception("No purchase delegate registered! You have to register one at the startup of your app!");

            Debug.Log("Intializing IAP system with " + products.Length + " products ...");

            _products = products;
            _storeListener = new StoreListener();
            _storeListener.Init(products);
        }

        public static void BuyProduct(string productId)
        {
            if (_purchaseDelegate == null)
                throw new Exception("No registered purchase delegate!");

            // Precondition: Init ran with at least one product, since _storeListener is only
            // assigned there.
            _storeListener.BuyProduct(productId);
        }

        public static void RestorePurchases()
        {
            if (_purchaseDelegate == null)
                throw new Exception("No registered purchase delegate!");

            _storeListener.RestorePurchases();
        }

        internal static void OnInitializeFailed(InitializationFailureReason reason)
        {
            _purchaseDelegate.OnInitializeFailure(reason);
        }

        internal static void OnInitializeSuccess()
        {
            _purchaseDelegate.OnInitializeSuccess();
        }

        internal static void ProcessPurchase(Product product, bool isPurchaseRestored)
        {
            _purchaseDelegate.OnPurchaseComplete(product.definition.id);

            // Restored purchases still reach the delegate but are not sent to analytics tracking.
            if (!isPurchaseRestored)
                DalmevanAnalytics.TrackPurchase(product, GetProductPriceInUSD(product.definition.id));
        }

        internal static void OnPurchaseFailed(string productId, PurchaseFailureReason reason)
        {
            _purchaseDelegate.OnPurchaseFailure(productId, reason);
        }

        internal static float GetProductPriceInUSD(string productId)
        {
            // Linear scan using ordinal Equals. With duplicate IDs the first descriptor wins, and
            // an ID missing from the list throws.
            for (var i = 0; i < _products.Length; i++)
            {
                if (_products[i].ProductId.Equals(productId))
                    return _products[i].PriceInUSD;
            }

            throw new Exception("Unknown product : " + productId);
        }

        internal static string GetLocalizedProductPrice(string productId)
        {
            var localizedPrice = _storeListener.GetLocalizedProductPrice(productId);
            // A null or empty store price falls back to the descriptor price, e.g. PriceInUSD 0.99
            // gives "$0.99".
            return string.IsNullOrEmpty(localizedPrice) ? string.Format("${0}", GetProductPriceInUSD(productId)) : localizedPrice;
        }
    }
}
