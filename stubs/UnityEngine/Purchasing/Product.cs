// Stand-in for the Unity engine: Unity IAP's Product, ProductDefinition and ProductMetadata.
using System;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        internal ProductDefinition(string id)
        {
            this.id = id;
            // Here the store-specific id is always the id itself, while a Unity IAP definition can
            // carry a different store-specific id.
            storeSpecificId = id;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }

        public override bool Equals(object obj) { return obj is ProductDefinition d && d.id == id; }
        public override int GetHashCode() { return id == null ? 0 : id.GetHashCode(); }
    }

    public class ProductMetadata
    {
        internal ProductMetadata(string currencyCode, decimal localizedPrice)
        {
            isoCurrencyCode = currencyCode;
            this.localizedPrice = localizedPrice;
        }

        public string isoCurrencyCode { get; internal set; }
        public decimal localizedPrice { get; internal set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; internal set; }

        /// <summary>The receipt of the last purchase; null until one completes.</summary>
        public string receipt { get; internal set; }

        public override bool Equals(object obj) { return obj is Product p && Equals(p.definition, definition); }
        public override int GetHashCode() { return definition == null ? 0 : definition.GetHashCode(); }
    }
}
