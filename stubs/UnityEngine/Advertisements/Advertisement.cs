// Stand-in for the Unity engine: Unity Ads' Advertisement, with no ad network. IsReady answers what the
// host or a test set in AdService (default not ready); Show calls the result callback at once with the
// result set there (default Skipped), or Failed when the placement is not ready or Ads are not initialized.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool s_Initialized;

        public static string gameId { get; private set; }
        public static bool testMode { get; private set; }
        public static bool debugMode { get; set; }

        public static bool isSupported { get { return Application.isMobilePlatform || Application.isEditor; } }

        public static bool isInitialized { get { return s_Initialized || AdService.InitializeOnStartup; } }

        /// <summary>Never true: a shown ad ends at once.</summary>
        public static bool isShowing { get { return false; } }

        public static void Initialize(string gameId) { Initialize(gameId, false); }

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            Advertisement.testMode = testMode;
            s_Initialized = true;
        }

        public static bool IsReady() { return IsReady(null); }

        public static bool IsReady(string placementId)
        {
            return isInitialized && AdService.IsReady(placementId ?? AdService.DefaultPlacement);
        }

        public static void Show() { Show(null, null); }

        public static void Show(ShowOptions showOptions) { Show(null, showOptions); }

        public static void Show(string placementId) { Show(placementId, null); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            string placement = placementId ?? AdService.DefaultPlacement;
            ShowResult result;
            if (IsReady(placement))
            {
                AdService.RecordShown(placement);
                result = AdService.ResultFor(placement);
            }
            else
            {
                Debug.LogWarning("Unity Ads: placement '" + placement + "' is not ready");
                result = ShowResult.Failed;
            }
            Debug.Log("Unity Ads: " + placement + " -> " + result);
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result);
        }

        internal static void ResetState()
        {
            s_Initialized = false;
            gameId = null;
            testMode = false;
            debugMode = false;
        }
    }
}
