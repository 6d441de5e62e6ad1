// Stand-in for the Unity engine: the ad network behind Advertisement (there is none here). Only the host
// or a test sets these: which placements are ready (default none) and how a shown ad ends (default
// Skipped). It also keeps the placements shown, for reading back.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public static class AdService
    {
        static readonly Dictionary<string, bool> s_Ready = new Dictionary<string, bool>();
        static readonly Dictionary<string, ShowResult> s_Results = new Dictionary<string, ShowResult>();
        static readonly List<string> s_Shown = new List<string>();

        /// <summary>The placement that Advertisement.IsReady and Show mean by a null placement.</summary>
        internal const string DefaultPlacement = "video";

        /// <summary>How a shown ad ends when its placement has no result of its own. Default Skipped.</summary>
        public static ShowResult DefaultResult { get; set; } = ShowResult.Skipped;

        /// <summary>Makes a placement ready (or not).</summary>
        public static void SetReady(string placementId, bool ready) { s_Ready[placementId ?? ""] = ready; }

        public static bool IsReady(string placementId)
        {
            bool ready;
            return s_Ready.TryGetValue(placementId ?? "", out ready) && ready;
        }

        /// <summary>How an ad shown on this placement ends.</summary>
        public static void SetResult(string placementId, ShowResult result) { s_Results[placementId ?? ""] = result; }

        public static ShowResult ResultFor(string placementId)
        {
            ShowResult r;
            return s_Results.TryGetValue(placementId ?? "", out r) ? r : DefaultResult;
        }

        /// <summary>The placements of the ads shown (ready ones only), in order.</summary>
        public static IList<string> Shown { get { return s_Shown.AsReadOnly(); } }

        internal static void RecordShown(string placementId) { s_Shown.Add(placementId); }

        /// <summary>Back to the defaults: nothing ready, Skipped, nothing shown.</summary>
        public static void Reset()
        {
            s_Ready.Clear();
            s_Results.Clear();
            s_Shown.Clear();
            DefaultResult = ShowResult.Skipped;
            Advertisement.ResetState();
        }
    }
}
