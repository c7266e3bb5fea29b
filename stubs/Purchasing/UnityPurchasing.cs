// Stand-in for Unity IAP (UnityEngine.Purchasing): the store. Initialize hands the listener a
// controller for the builder's products at once. A purchase is declined (no payment is made here)
// unless a test has set testPaid, then it is processed as paid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        // Set only by tests: true makes every purchase pay.
        public static bool testPaid;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new List<Product>();

            foreach (ProductDefinition definition in builder.Products)
            {
                products.Add(new Product(definition));
            }

            listener.OnInitialized(new StoreController(listener, new ProductCollection(products)), new ExtensionProvider());
        }

        private class StoreController : IStoreController
        {
            private readonly IStoreListener listener;

            public StoreController(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                if (testPaid)
                {
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }

        private class ExtensionProvider : IExtensionProvider, IAppleExtensions
        {
            public T GetExtension<T>()
            {
                return this is T extension ? extension : default(T);
            }

            // No purchases were ever made on this store, so there is nothing to restore.
            public void RestoreTransactions(System.Action<bool> callback)
            {
                callback?.Invoke(true);
            }
        }
    }
}
