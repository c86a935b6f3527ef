// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that takes no payment. It acts
// as the Google Play store: UnityPurchasing.Initialize calls back OnInitialized next frame with the
// products the ConfigurationBuilder was given (no price: the store keeps its prices, and there is none
// here; description from the id); every purchase ends next frame in OnPurchaseFailed(product,
// PaymentDeclined); an Apple restore restores nothing and reports true. Only a test's call to
// UnityPurchasing.ApproveNextPurchaseForTest() makes the next purchase succeed (ProcessPurchase), as a
// store would.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
    }

    // Never raised here: initialisation always succeeds.
    public enum InitializationFailureReason
    {
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    // A product's id in each store: store name -> id.
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, string store)
        {
            byStore[store] = id;
        }

        internal string For(string store, string fallback)
        {
            return byStore.TryGetValue(store, out var id) ? id : fallback;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => byStore.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public void AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // Only the Google Play id is kept, or the product id when none is given, so an Apple
            // id never reaches a product. Unity IAP uses the id for whichever store is running.
            products.Add(new ProductDefinition(id, storeIDs.For(GooglePlay.Name, id)));
        }
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }

        internal ProductDefinition(string id, string storeSpecificId)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; }
        public string localizedDescription { get; }
        public string isoCurrencyCode { get; }
        public decimal localizedPrice { get; }

        internal ProductMetadata(string localizedPriceString, string localizedDescription, string isoCurrencyCode, decimal localizedPrice)
        {
            this.localizedPriceString = localizedPriceString;
            this.localizedDescription = localizedDescription;
            this.isoCurrencyCode = isoCurrencyCode;
            this.localizedPrice = localizedPrice;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        /// <summary>
        /// Always true here. In Unity IAP this comes from what the store reports for the product.
        /// </summary>
        public bool availableToPurchase => true;
        // Nothing is ever paid for here, so there is no receipt.
        public string receipt => null;

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            // The price string and currency are null, the price is 0 and the description is the
            // product id. Unity IAP fills all of these from the store's listing.
            metadata = new ProductMetadata(null, definition.id, null, 0m);
        }
    }

    public class ProductCollection
    {
        readonly List<Product> all;

        internal ProductCollection(List<Product> all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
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

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public static class UnityPurchasing
    {
        static bool approveNext;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = builder.products.ConvertAll(d => new Product(d));
            var store = new Store(listener, new ProductCollection(products));
            EngineLoop.Post(() => listener.OnInitialized(store, store));
        }

        // Test-only: the next InitiatePurchase succeeds (ProcessPurchase) instead of being declined.
        public static void ApproveNextPurchaseForTest()
        {
            approveNext = true;
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;

            public ProductCollection products { get; }

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public void InitiatePurchase(Product product)
            {
                bool approved = approveNext;
                approveNext = false;
                EngineLoop.Post(() =>
                {
                    if (approved)
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    else
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                });
            }

            public T GetExtension<T>()
            {
                return this is T extension ? extension : default;
            }

            // Nothing was ever bought, so nothing is restored; the restore itself succeeds.
            public void RestoreTransactions(Action<bool> callback)
            {
                EngineLoop.Post(() => callback(true));
            }
        }
    }
}
