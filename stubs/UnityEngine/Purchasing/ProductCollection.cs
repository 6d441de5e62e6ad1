// Stand-in for the Unity engine: Unity IAP's ProductCollection, the store's products.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        readonly Product[] m_Products;
        readonly Dictionary<string, Product> m_ById = new Dictionary<string, Product>();
        readonly Dictionary<string, Product> m_ByStoreId = new Dictionary<string, Product>();

        internal ProductCollection(Product[] products)
        {
            m_Products = products;
            foreach (Product p in products)
            {
                m_ById[p.definition.id] = p;
                m_ByStoreId[p.definition.storeSpecificId] = p;
            }
        }

        /// <summary>The product of that id, or null.</summary>
        public Product WithID(string id)
        {
            Product p;
            return id != null && m_ById.TryGetValue(id, out p) ? p : null;
        }

        public Product WithStoreSpecificID(string id)
        {
            Product p;
            return id != null && m_ByStoreId.TryGetValue(id, out p) ? p : null;
        }

        public Product[] all { get { return (Product[])m_Products.Clone(); } }

        public HashSet<Product> set { get { return new HashSet<Product>(m_Products); } }
    }
}
