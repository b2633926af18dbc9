// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that answers unpaid; every purchase fails unless a test sets UnityPurchasing.StandInPaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { PurchasingUnavailable }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }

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
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();
        /// <summary>
        /// The modules are ignored; the builder only collects product IDs, each as a Product with
        /// fixed metadata.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new Product(id)); return this; }
    }

    public static class UnityPurchasing
    {
        // Stand-in only: false = every purchase fails (PaymentDeclined). Only tests set it.
        public static bool StandInPaid;

        // Initializes on a later frame through listener.OnInitialized.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new StandInStore(listener, builder.products);
            // Initialization always succeeds here; OnInitializeFailed is never called, unlike the
            // real store when purchasing is unavailable.
            FyberPlugin.FyberCallback.Later(2, () => listener.OnInitialized(store, store));
        }
    }

    internal class StandInStore : IStoreController, IExtensionProvider
    {
        readonly IStoreListener listener;
        public ProductCollection products { get; private set; }
        internal StandInStore(IStoreListener l, List<Product> list) { listener = l; products = new ProductCollection(list.ToArray()); }

        // Answers on a later frame: OnPurchaseFailed while unpaid, ProcessPurchase with a receipt when a test set StandInPaid.
        public void InitiatePurchase(Product product)
        {
            FyberPlugin.FyberCallback.Later(2, () =>
            {
                if (!UnityPurchasing.StandInPaid) listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                else
                {
                    product.transactionID = Guid.NewGuid().ToString();
                    // The signature is left empty, where a Google Play receipt carries one for the
                    // json.
                    string payload = Newtonsoft.Json.JsonConvert.SerializeObject(new Dictionary<string, object> {
                        { "json", "{\"productId\":\"" + product.definition.id + "\"}" }, { "signature", "" } });
                    product.receipt = Newtonsoft.Json.JsonConvert.SerializeObject(new Dictionary<string, object> {
                        { "Store", "GooglePlay" }, { "TransactionID", product.transactionID }, { "Payload", payload } });
                    // The returned result is ignored, so Pending changes nothing; the real store
                    // delivers a pending purchase again until it is confirmed.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
            });
        }
    }

    public class ProductCollection
    {
        readonly Product[] all;
        internal ProductCollection(Product[] products) { all = products; }
        public Product WithID(string id) { return Array.Find(all, p => p.definition.id == id); }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        internal ProductDefinition(string id) { this.id = id; }
    }

    // Prices as a store without a real account reports them.
    public class ProductMetadata
    {
        public string localizedPriceString { get { return "$0.01"; } }
        public string isoCurrencyCode { get { return "USD"; } }
        public decimal localizedPrice { get { return 0.01m; } }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get { return true; } }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
        internal Product(string id) { definition = new ProductDefinition(id); metadata = new ProductMetadata(); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
    }
}

// src/ names this namespace only in a `using` line.
namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception { }
}
