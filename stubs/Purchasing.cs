// Stand-in for Unity's in-app purchasing, a billing service: no store is reached and every
// purchase answers unpaid, unless a test's own call sets Store.paid.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool hasReceipt, availableToPurchase = true;
    }

    public class ProductCollection
    {
        internal List<Product> all = new();

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class ConfigurationBuilder
    {
        internal ProductCollection products = new();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public void AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
        }
    }

    public class Store : IStoreController, IExtensionProvider
    {
        // Off: every purchase fails unpaid. Only a test's own call turns it on.
        public static bool paid;
        internal IStoreListener listener;

        public ProductCollection products { get; internal set; }

        public void InitiatePurchase(Product product)
        {
            if (!paid)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.hasReceipt = true;
            listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Calls OnInitialized at once, before Initialize returns, with the store as both
        /// controller and extensions; Unity's purchasing answers later, asynchronously.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, products = builder.products };
            listener.OnInitialized(store, store);
        }
    }
}
