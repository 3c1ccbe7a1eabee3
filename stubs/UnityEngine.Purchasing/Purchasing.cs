// Billing stand-in for Unity IAP (UnityEngine.Purchasing): the store initialises with the products
// configured, and answers every purchase unpaid (declined). Only a test's own call to
// PayNextPurchaseForTest makes the next purchase pay, with a Google Play receipt.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelledPurchase, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IExtensionProvider { }
    public interface IPurchasingModule { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
        public string id { get; }
        public ProductType type { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
        /// <summary>
        /// This is always true here, while Unity IAP reports whether the store offers the product.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> list = new List<Product>();
        public Product WithID(string id) { return list.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition(id, type)); return this; }
    }

    public static class UnityPurchasing
    {
        static bool payNext;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener);
            foreach (ProductDefinition d in builder.products) store.products.list.Add(new Product(d));
            Debug.Log("Store initialised with " + builder.products.Count + " products");
            // This is called before Initialize returns, while Unity IAP answers later.
            listener.OnInitialized(store, store);
        }

        /// <summary>For tests only: the next purchase is paid.</summary>
        public static void PayNextPurchaseForTest() { payNext = true; }

        class Store : IStoreController, IExtensionProvider
        {
            readonly IStoreListener listener;
            public Store(IStoreListener listener) { this.listener = listener; }
            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(Product product)
            {
                Debug.Log("Store purchase " + product.definition.id + (payNext ? " paid" : " unpaid"));
                if (!payNext)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                payNext = false;
                string json = "{\"productId\":\"" + product.definition.id + "\",\"purchaseState\":0}";
                string payload = "{\"json\":" + Json(json) + ",\"signature\":\"c3RhbmQtaW4=\"}";
                product.receipt = "{\"Store\":\"GooglePlay\",\"TransactionID\":\"" + System.Guid.NewGuid() + "\",\"Payload\":" + Json(payload) + "}";
                // The result is ignored here; in Unity IAP, Pending leaves the purchase
                // unconfirmed, and the store delivers it again later.
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            static string Json(string text) { return System.Text.Json.JsonSerializer.Serialize(text); }
        }
    }
}
