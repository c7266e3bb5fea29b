// Stand-in for Unity IAP (UnityEngine.Purchasing): the product list given to UnityPurchasing.Initialize,
// the store module, and the per-store product ids.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        internal List<ProductDefinition> Products
        {
            get { return products; }
        }

        /// <summary>
        /// The module is ignored here, whereas Unity IAP configures the builder's stores from the
        /// modules it is given.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition(id, storeIDs.StoreId(ProductDefinition.Store, id), type));
            return this;
        }
    }

    // Pairs of (product id in a store, store name), written as a collection initializer.
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> idByStore = new Dictionary<string, string>();

        /// <summary>
        /// Takes one store per call. Unity IAP's IDs.Add takes any number of store names after the
        /// id.
        /// </summary>
        public void Add(string id, string store)
        {
            idByStore[store] = id;
        }

        internal string StoreId(string store, string fallback)
        {
            string id;
            return idByStore.TryGetValue(store, out id) ? id : fallback;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return idByStore.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }
}
