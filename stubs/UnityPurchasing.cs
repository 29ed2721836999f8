// Billing stand-in for Unity IAP: there is no store here. Initialize hands the listener a store with
// the configured products; every purchase is answered unpaid. Only a test's own call to Approve
// hands a purchase to the listener as paid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        NonConsumable
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        internal List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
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

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public void AddProduct(string id, ProductType type)
        {
            // The ProductType is ignored, and the store-specific id is the plain id.
            ProductDefinition definition = new ProductDefinition { id = id, storeSpecificId = id };
            products.all.Add(new Product { definition = definition, availableToPurchase = true });
        }
    }

    public class UnityPurchasing : IStoreController, IExtensionProvider
    {
        static UnityPurchasing store;
        IStoreListener listener;

        public ProductCollection products { get; private set; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            store = new UnityPurchasing { listener = listener, products = builder.products };
            // Calls back before Initialize returns and never reports a failure; real Unity IAP
            // initializes asynchronously and can call OnInitializeFailed.
            listener.OnInitialized(store, store);
        }

        public void InitiatePurchase(Product product)
        {
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        // no store extensions here
        public T GetExtension<T>()
        {
            return default(T);
        }

        // tests only: the store answers that the product is paid
        public static void Approve(string productId)
        {
            store.listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = store.products.WithID(productId) });
        }
    }
}

namespace UnityEngine.Purchasing.Extension
{
}

namespace UnityEngine.Purchasing.Security
{
}
