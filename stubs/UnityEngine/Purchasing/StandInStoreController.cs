// Stand-in for the Unity engine: the store controller and extension provider UnityPurchasing hands out.
// The store answers unpaid: InitiatePurchase never completes a purchase; it tells the listener
// OnPurchaseFailed(product, PaymentDeclined). Restoring answers false. Only a test's own call to
// CompletePurchaseForTest completes a purchase (nothing in the game or player may call it).
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public sealed class StandInStoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener m_Listener;
        readonly ProductCollection m_Products;
        int m_NextTransaction = 1;

        internal StandInStoreController(IStoreListener listener, IList<ProductDefinition> definitions)
        {
            m_Listener = listener;
            var products = new Product[definitions.Count];
            for (int i = 0; i < products.Length; i++)
            {
                ProductDefinition d = definitions[i];
                products[i] = new Product(d, new ProductMetadata(StoreService.CurrencyCode, StoreService.PlaceholderPrice));
            }
            m_Products = new ProductCollection(products);
        }

        public ProductCollection products { get { return m_Products; } }

        public void InitiatePurchase(string productId)
        {
            Product p = m_Products.WithID(productId);
            if (p == null)
            {
                Debug.LogError("Unable to purchase unknown product with id: " + productId);
                m_Listener.OnPurchaseFailed(new Product(new ProductDefinition(productId ?? ""), new ProductMetadata("", 0m)),
                    PurchaseFailureReason.ProductUnavailable);
                return;
            }
            Debug.Log("Store: purchase of " + p.definition.id + " declined (no payment in the stand-in store)");
            m_Listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T ext ? ext : default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            if (callback != null) callback(false);
        }

        /// <summary>
        /// TEST ONLY: completes a purchase of the product as if the store had been paid, giving it a receipt
        /// and calling the listener's ProcessPurchase; returns what the listener answered. Nothing in the game
        /// or the player may call this: the stand-in store never takes payment.
        /// </summary>
        public PurchaseProcessingResult CompletePurchaseForTest(string productId)
        {
            Product p = m_Products.WithID(productId);
            if (p == null) throw new ArgumentException("No product with id '" + productId + "' in the store", nameof(productId));
            string transaction = "standin-" + (m_NextTransaction++);
            p.receipt = "{\"Store\":\"StandInStore\",\"TransactionID\":\"" + transaction + "\",\"Payload\":\"\"}";
            return m_Listener.ProcessPurchase(new PurchaseEventArgs(p));
        }
    }
}
