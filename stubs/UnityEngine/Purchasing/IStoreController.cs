// Stand-in for the Unity engine: Unity IAP's IStoreController, IExtensionProvider and the store extensions.
using System;

namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        /// <summary>Asks the store to replay past purchases; the callback gets whether that worked.</summary>
        void RestoreTransactions(Action<bool> callback);
    }
}
