// Stand-in for Unity Analytics and Unity Ads (namespaces UnityEngine.Analytics and
// UnityEngine.Advertisements): each call is logged, nothing is sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Debug.Log($"Analytics.CustomEvent \"{customEventName}\" {string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value))}");
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId) => Debug.Log("Advertisement.Initialize " + gameId);
    }
}
