// Stand-in for the Unity engine: UnityPurchasing.Initialize, against the stand-in store (StoreService).
// It answers at once: OnInitialized with a controller holding the added products at the placeholder
// price, or OnInitializeFailed (the reason StoreService sets, or NoProductsAvailable with no products).
namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (listener == null || builder == null) return;
            if (StoreService.InitializationFailure.HasValue)
            {
                listener.OnInitializeFailed(StoreService.InitializationFailure.Value);
                return;
            }
            if (builder.ProductList.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var controller = new StandInStoreController(listener, builder.ProductList);
            StoreService.ActiveController = controller;
            listener.OnInitialized(controller, controller);
        }
    }
}
