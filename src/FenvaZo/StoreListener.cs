/*
 * Init registers each product descriptor with a ConfigurationBuilder and starts UnityPurchasing.
 * Its callbacks store the controller and the extensions and report to DalmevanIAP. Each delivered
 * purchase has its receipt checked by CrossPlatformValidator before it is reported as complete or
 * as a signature failure. A flag set around an iOS restore marks purchases delivered in the
 * meantime as restored, which keeps them out of analytics.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace FenvaZo
{
    /// <summary>
    /// Bridges Unity IAP callbacks to DalmevanIAP, and holds back purchase requests until the store
    /// controller exists.
    /// </summary>
    internal class StoreListener : IStoreListener
    {
        private IStoreController _storeController;
        private IExtensionProvider _storeExtensionProvider;
        private bool _isInitialized;
        /// <summary>
        /// Product IDs requested before initialization, in request order. Duplicates are kept and
        /// each one is replayed.
        /// </summary>
        private readonly List<string> _pendingPurchases;
        /// <summary>
        /// True from the start of an iOS restore until its completion callback runs.
        /// ProcessPurchase passes it on.
        /// </summary>
        private bool _isRestoringPurchases;

        public StoreListener()
        {
            _pendingPurchases = new List<string>();
        }

        #region Init

        internal void Init(ProductDescriptor[] products)
        {
            var configBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            foreach (var productDescriptor in products)
                configBuilder.AddProduct(productDescriptor.ProductId, productDescriptor.Type);

            UnityPurchasing.Initialize(this, configBuilder);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("Purchase manager initialized succesfully.");

            _storeController = controller;
            _storeExtensionProvider = extensions;
            // Set before the replay below so that BuyProduct goes to the store instead of adding
            // to the list being enumerated, which would throw.
            _isInitialized = true;

            if (_pendingPurchases.Count > 0)
            {
                Debug.Log("Processing " + _pendingPurchases.Count + " pending purchase requests ...");
                // An unknown product ID throws inside this loop, which skips the clear and the
                // success callback.
                foreach (var pendingPurchase in _pendingPurchases)
                    BuyProduct(pendingPurchase);
            }

            // Cleared after the loop because a List cannot be changed while it is being
            // enumerated.
            _pendingPurchases.Clear();

            DalmevanIAP.OnInitializeSuccess();
        }

        public void OnInitializeFailed(InitializationFailureReason reason)
        {
            Debug.Log("Purchase manager failed to initialize : " + reason);

            // Queued purchase IDs are left in the list here.
            DalmevanIAP.OnInitializeFailed(reason);
        }

        #endregion


        #region Purchase

        internal void BuyProduct(string productId)
        {
            if (!_isInitialized)
            {
                Debug.Log("Purchase manager is not yet initialized, enqueuing purchase ...");
                _pendingPurchases.Add(productId);
                return;
            }

            Debug.Log("Purchasing product with ID " + productId + ". Searching for product ...");
            var product = _storeController.products.WithID(productId);
            if (product == null)
                throw new Exception("No product with ID " + productId);

            // An unavailable product is reported as a ProductUnavailable failure without
            // contacting the store.
            if (!product.availableToPurchase)
            {
                Debug.Log("The product is not available!");
                OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }

            Debug.Log("Product found, purchasing ...");
            _storeController.InitiatePurchase(product);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchase)
        {
            var isPurchaseValid = true;

            // Validate throws IAPSecurityException for a receipt that fails checking. Any other
            // exception type is not caught here.
            var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

            try
            {
                validator.Validate(purchase.purchasedProduct.receipt);
            }
            catch (IAPSecurityException e)
            {
                Debug.Log("Invalid receipt, not unlocking content, msg: '" + e.Message + "'");
                isPurchaseValid = false;
            }

            if (isPurchaseValid)
            {
                Debug.Log("Purchase complete for product with ID " + purchase.purchasedProduct.definition.id);
                DalmevanIAP.ProcessPurchase(purchase.purchasedProduct, _isRestoringPurchases);
            }
            else
            {
                Debug.Log("Invalid purchase signature, aborting.");
                DalmevanIAP.OnPurchaseFailed(purchase.purchasedProduct.definition.id, PurchaseFailureReason.SignatureInvalid);
            }

            // Complete is returned for valid and invalid receipts alike, so Unity IAP treats the
            // transaction as finished either way and does not deliver it again.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Debug.Log("Purchasing product with ID " + product.definition.id + " failed : " + reason);
            DalmevanIAP.OnPurchaseFailed(product.definition.id, reason);
        }

        #endregion


        #region Restore


        internal void RestorePurchases()
        {
            // Only iPhone players restore. Every other platform just logs and returns.
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                Debug.Log("Restore purchases is not supported on this platform.");
                return;
            }

            if (!_isInitialized || _storeExtensionProvider == null)
            {
                Debug.Log("Store has not been initialized yet. Skipping restore purchases.");
                return;
            }

            var appleExtensions = _storeExtensionProvider.GetExtension<IAppleExtensions>();

            // Set before RestoreTransactions so that purchases Unity IAP delivers through
            // ProcessPurchase during the restore are flagged as restored.
            _isRestoringPurchases = true;
#pragma warning disable 618
            appleExtensions.RestoreTransactions(result =>
#pragma warning restore 618
            {
                if (!result)
                    Debug.Log("Restoration process failed.");
                else
                    Debug.Log("Restoration process succeeded. It may succeed multiple times, don't worry.");

                // Cleared whether the restore succeeded or failed.
                _isRestoringPurchases = false;
            });
        }

        #endregion

        public string GetLocalizedProductPrice(string productId)
        {
            if (_storeController == null)
            {
                Debug.LogWarning("Store Controller has not been initialized. Don't call this method before the IPurchaseDelegate.OnInitializeSuccess callback.");
                return null;
            }

            var product = _storeController.products.WithID(productId);
            // Returning null here, before initialization or for an unknown ID, lets DalmevanIAP
            // fall back to the USD price.
            return product != null ? product.metadata.localizedPriceString : null;
        }
    }
}
