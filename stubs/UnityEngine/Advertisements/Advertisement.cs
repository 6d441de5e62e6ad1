// Stand-in for the Unity engine: Unity Ads' Advertisement, with no ad network. IsReady answers what the
// host or a test set in AdService (default not ready); Show calls the result callback at once with the
// result set there (default Skipped), or Failed when the placement is not ready.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool debugMode { get; set; }

        public static bool IsReady(string placementId) { return AdService.IsReady(placementId ?? AdService.DefaultPlacement); }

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

        internal static void ResetState() { debugMode = false; }
    }
}
