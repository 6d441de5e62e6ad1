// Stand-in for the Unity engine: Unity Analytics, sending nothing. CustomEvent keeps each event it is
// sent (name and a copy of its data) in Analytics.SentEvents, readable back by the host or a test.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    /// <summary>One custom event as it was sent.</summary>
    public sealed class SentAnalyticsEvent
    {
        public string name { get; private set; }
        public IDictionary<string, object> data { get; private set; }

        internal SentAnalyticsEvent(string name, IDictionary<string, object> data)
        {
            this.name = name;
            this.data = data;
        }

        public override string ToString() { return name + " (" + data.Count + " values)"; }
    }

    public static class Analytics
    {
        /// <summary>Unity accepts at most ten values in one custom event.</summary>
        const int MaxItems = 10;

        /// <summary>The custom events accepted, in order (stand-in only). Clear it to start afresh.</summary>
        public static readonly List<SentAnalyticsEvent> SentEvents = new List<SentAnalyticsEvent>();

        public static bool enabled { get; set; } = true;

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (!enabled) return AnalyticsResult.AnalyticsDisabled;
            if (string.IsNullOrEmpty(customEventName)) return AnalyticsResult.InvalidData;
            if (eventData != null && eventData.Count > MaxItems) return AnalyticsResult.TooManyItems;
            SentEvents.Add(new SentAnalyticsEvent(customEventName,
                eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData)));
            return AnalyticsResult.Ok;
        }
    }
}
