// Stand-in for Seltalio.Common.FlurryAnalytics.FlurryAnalytics (Flurry analytics plugin): each
// event is printed as one line through Debug.Log ("[log] analytics: NAME {k=v, ...}"); nothing is
// sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Seltalio.Common.FlurryAnalytics {
    public static class FlurryAnalytics {
        public static void LogEventWithParams(string eventName, Dictionary<string, string> parameters) {
            string fields = parameters == null ? "" : string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
            Debug.Log("analytics: " + eventName + " {" + fields + "}");
        }
    }
}
