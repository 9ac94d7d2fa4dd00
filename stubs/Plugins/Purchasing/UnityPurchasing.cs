// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that knows the products it is given and answers every purchase unpaid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public interface IPurchasingModule { }
    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition(id, type)); return this; }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
        public string id { get; }
        public ProductType type { get; }
    }

    /// <summary>No store prices here: the price string is empty.</summary>
    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; } = "";
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        /// <summary>
        /// It is always true here; in Unity IAP it depends on whether the store returned the
        /// product.
        /// </summary>
        public bool availableToPurchase => true;
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Initialization finishes at once with every configured product, and
            // OnInitializeFailed is never called; Unity IAP fetches the products from the store
            // asynchronously and can fail.
            var store = new StandInStore(listener);
            foreach (var d in builder.products) store.products.all.Add(new Product(d));
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>
    /// The store: every purchase is answered unpaid (PaymentDeclined). Only a test's own call to
    /// PayNextPurchase makes the next one pay, with a receipt that the stand-in validator accepts;
    /// only a test's own call to PaidBefore puts an earlier paid purchase on the player's account.
    /// </summary>
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        static bool payNext;
        internal static readonly HashSet<string> issuedReceipts = new HashSet<string>();
        /// <summary>The non-consumables the player's store account has paid for.</summary>
        static readonly HashSet<string> owned = new HashSet<string>();
        readonly IStoreListener listener;

        internal StandInStore(IStoreListener listener) { this.listener = listener; }

        public ProductCollection products { get; } = new ProductCollection();

        public static void PayNextPurchase() => payNext = true;

        public static void PaidBefore(string productId) => owned.Add(productId);

        public void InitiatePurchase(Product product)
        {
            StandIn.Record("purchase asked for: " + product.definition.id);
            if (!payNext)
            {
                StandIn.Record("the store answers: not paid");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            payNext = false;
            if (product.definition.type == ProductType.NonConsumable) owned.Add(product.definition.id);
            Deliver(product);
        }

        void Deliver(Product product)
        {
            product.receipt = "stand-in-receipt:" + Guid.NewGuid();
            issuedReceipts.Add(product.receipt);
            // The returned PurchaseProcessingResult is ignored; in Unity IAP, Pending keeps the
            // transaction open so that it is delivered again until it is confirmed.
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

        /// <summary>Replays the non-consumables the account has paid for.</summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            StandIn.Record("the store restores " + owned.Count + " purchase(s)");
            foreach (var id in owned) if (products.WithID(id) is Product p) Deliver(p);
            callback?.Invoke(true);
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    public interface IPurchaseReceipt
    {
        string productID { get; }
    }

    /// <summary>Accepts only the receipts that the stand-in store issued.</summary>
    public class CrossPlatformValidator
    {
        class Receipt : IPurchaseReceipt { public string productID { get; set; } }

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            if (unityIAPReceipt == null || !StandInStore.issuedReceipts.Contains(unityIAPReceipt))
                throw new IAPSecurityException("receipt not issued by this store");
            // productID holds the whole receipt string here, not the product's ID that the real
            // validator reads out of the signed receipt.
            return new IPurchaseReceipt[] { new Receipt { productID = unityIAPReceipt } };
        }
    }

    /// <summary>The app's Google Play key is not in the repository: no key.</summary>
    public static class GooglePlayTangle
    {
        public static byte[] Data() => new byte[0];
    }

    /// <summary>The app's Apple root certificate is not in the repository: no key.</summary>
    public static class AppleTangle
    {
        public static byte[] Data() => new byte[0];
    }
}
