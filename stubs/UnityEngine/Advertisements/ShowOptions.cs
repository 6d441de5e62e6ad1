// Stand-in for the Unity engine: Unity Ads' ShowOptions and ShowResult.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        /// <summary>Called with how the ad ended.</summary>
        public Action<ShowResult> resultCallback { get; set; }
    }
}
