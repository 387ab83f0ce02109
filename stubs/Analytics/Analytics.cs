// Stand-in for Unity Analytics: custom events are printed to the log (there is no service here).
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> values = new List<string>();
            foreach (KeyValuePair<string, object> pair in eventData)
            {
                values.Add(pair.Key + "=" + pair.Value);
            }
            Debug.Log("Analytics " + customEventName + " " + string.Join(" ", values));
        }
    }
}
