// Stand-in for UnityEngine.Analytics.Analytics and AnalyticsResult: nothing is sent; every custom event (name and data) is recorded in `events`.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok = 0 }

    public static class Analytics
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>>();

        internal static void StandInReset() { events.Clear(); }

        public static AnalyticsResult CustomEvent(string customEventName)
        {
            return CustomEvent(customEventName, null);
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            // The result is always Ok here; Unity's version can reject an event, for example one
            // with too many parameters.
            var data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, data));
            return AnalyticsResult.Ok;
        }
    }
}
