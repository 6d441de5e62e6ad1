// Stand-in for the Unity engine: the settings of the app store behind Unity IAP (there is no store here).
// Only the host or a test sets these: the placeholder price every product shows, and whether
// initialization fails. The store answers unpaid: a purchase the game starts is always declined, and
// only a test's own StandInStoreController.CompletePurchaseForTest may complete one.
namespace UnityEngine.Purchasing
{
    public static class StoreService
    {
        /// <summary>The price every product shows. Default 0.99.</summary>
        public static decimal PlaceholderPrice { get; set; } = 0.99m;

        /// <summary>The currency of that price. Default "USD".</summary>
        public static string CurrencyCode { get; set; } = "USD";

        /// <summary>When set, UnityPurchasing.Initialize fails with this reason. Default null: it succeeds.</summary>
        public static InitializationFailureReason? InitializationFailure { get; set; }

        /// <summary>The controller the last successful UnityPurchasing.Initialize handed out, or null.</summary>
        public static StandInStoreController ActiveController { get; internal set; }

        /// <summary>Back to the defaults: 0.99 USD, initialization succeeds, no controller.</summary>
        public static void Reset()
        {
            PlaceholderPrice = 0.99m;
            CurrencyCode = "USD";
            InitializationFailure = null;
            ActiveController = null;
        }
    }
}
