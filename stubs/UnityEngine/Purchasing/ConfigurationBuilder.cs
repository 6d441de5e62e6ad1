// Stand-in for the Unity engine: Unity IAP's ConfigurationBuilder, IPurchasingModule and StandardPurchasingModule.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Instance here ignores the modules it is given and returns a new builder on every call, and
    /// AddProduct adds to a list that ProductList shows read-only.
    /// </summary>
    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static StandardPurchasingModule s_Instance;

        StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance() { return s_Instance ?? (s_Instance = new StandardPurchasingModule()); }
    }

    public class ConfigurationBuilder
    {
        readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();

        ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        internal IList<ProductDefinition> ProductList { get { return m_Products.AsReadOnly(); } }

        /// <summary>Adds a product; an id already added is kept as first given.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            var d = new ProductDefinition(id);
            if (!string.IsNullOrEmpty(id) && !m_Products.Contains(d)) m_Products.Add(d);
            return this;
        }
    }
}
