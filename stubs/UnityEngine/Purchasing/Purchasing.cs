// Stand-in for Unity IAP: no billing service here. The store initialises with the configured
// products and answers every purchase unpaid (OnPurchaseFailed) unless a test's own call has set
// StandInStore.Pays, when ProcessPurchase gets a receipt in Unity's Google Play JSON layout.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }

    public class PurchaseFailureDescription
    {
        public PurchaseFailureDescription(string message)
        {
            this.message = message;
        }

        public string message { get; }
    }
}

namespace UnityEngine.Purchasing
{
    // Not Unity API: only a test's own call may set these.
    public static class StandInStore
    {
        public static bool Pays;
        public static PurchaseFailureReason FailureReason = PurchaseFailureReason.UserCancelled;

        static StandInStore()
        {
            StandIn.Engine.Resetting += () =>
            {
                Pays = false;
                FailureReason = PurchaseFailureReason.UserCancelled;
            };
        }
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum StoreSpecificPurchaseErrorCode
    {
        Unknown
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleConfiguration
    {
        string appReceipt { get; }
        bool canMakePayments { get; }
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface ITransactionHistoryExtensions
    {
        StoreSpecificPurchaseErrorCode GetLastStoreSpecificPurchaseErrorCode();
        PurchaseFailureDescription GetLastPurchaseFailureDescription();
    }

    public class IDs
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        internal readonly StandInStoreExtensions extensions = new StandInStoreExtensions();

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        /// <summary>
        /// storeIDs is ignored, so the product is known only by id, unlike Unity, which uses these
        /// ids for the matching store.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }

        public T Configure<T>() => extensions.GetExtension<T>();
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var products = new ProductCollection(builder.products.Select(d => new Product(d)).ToArray());
            // The listener hears back before Initialize returns, unlike Unity, which answers
            // later.
            listener.OnInitialized(new StandInStoreController(listener, products, builder.extensions), builder.extensions);
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; }

        public ProductType type { get; }
    }

    // No store catalogue here: the title is the product id; no description and no price.
    public class ProductMetadata
    {
        internal ProductMetadata(string title)
        {
            localizedTitle = title;
        }

        public string localizedTitle { get; }

        public string localizedDescription => string.Empty;

        public string isoCurrencyCode => string.Empty;

        public decimal localizedPrice => 0m;

        public string localizedPriceString => string.Empty;
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata(definition.id);
        }

        public ProductDefinition definition { get; }

        public ProductMetadata metadata { get; }

        /// <summary>
        /// Every product can be bought here, unlike Unity, where a product the store did not return
        /// is not available to purchase.
        /// </summary>
        public bool availableToPurchase => true;

        public string transactionID { get; internal set; }

        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product[] all { get; }

        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    // One object for the configuration, the extension provider and every extension.
    internal sealed class StandInStoreExtensions : IExtensionProvider, IAppleConfiguration, IAppleExtensions,
        ITransactionHistoryExtensions
    {
        internal PurchaseFailureDescription lastFailure;

        public T GetExtension<T>() => (T)(object)this;

        public string appReceipt => null;

        public bool canMakePayments => StandInStore.Pays;

        // Nothing was bought from a store that was never there: nothing to restore.
        public void RestoreTransactions(Action<bool> callback) => callback(true);

        public StoreSpecificPurchaseErrorCode GetLastStoreSpecificPurchaseErrorCode()
        {
            return StoreSpecificPurchaseErrorCode.Unknown;
        }

        public PurchaseFailureDescription GetLastPurchaseFailureDescription() => lastFailure;
    }

    internal sealed class StandInStoreController : IStoreController
    {
        private readonly IStoreListener listener;
        private readonly StandInStoreExtensions extensions;

        internal StandInStoreController(IStoreListener listener, ProductCollection products,
            StandInStoreExtensions extensions)
        {
            this.listener = listener;
            this.products = products;
            this.extensions = extensions;
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(Product product)
        {
            if (!StandInStore.Pays)
            {
                Debug.Log("[Purchasing] " + product.definition.id + " not paid: " + StandInStore.FailureReason);
                extensions.lastFailure = new PurchaseFailureDescription("No billing service here: not paid.");
                listener.OnPurchaseFailed(product, StandInStore.FailureReason);
                return;
            }
            product.transactionID = Guid.NewGuid().ToString();
            string purchase = "{\"orderId\":\"GPA." + Guid.NewGuid() + "\",\"productId\":\"" + product.definition.id
                + "\",\"purchaseTime\":" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + "}";
            // The signature is random bytes, so checking this receipt against a real Google Play
            // public key fails.
            string signature = Convert.ToBase64String(RandomNumberGenerator.GetBytes(256));
            string payload = "{\"json\":" + Quote(purchase) + ",\"signature\":" + Quote(signature) + "}";
            product.receipt = "{\"Store\":\"GooglePlay\",\"TransactionID\":" + Quote(product.transactionID)
                + ",\"Payload\":" + Quote(payload) + "}";
            Debug.Log("[Purchasing] " + product.definition.id + " paid: " + product.transactionID);
            // The result is ignored, so a Pending purchase is never delivered again, unlike Unity,
            // which sends it again until it is confirmed.
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        private static string Quote(string text) => "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
    }
}
