// Stand-in for the Unity engine: Unity IAP's ProductCollection, the store's products.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        readonly Dictionary<string, Product> m_ById = new Dictionary<string, Product>();

        internal ProductCollection(Product[] products)
        {
            foreach (Product p in products) m_ById[p.definition.id] = p;
        }

        /// <summary>The product of that id, or null.</summary>
        public Product WithID(string id)
        {
            Product p;
            return id != null && m_ById.TryGetValue(id, out p) ? p : null;
        }
    }
}
