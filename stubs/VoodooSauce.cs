// Stand-in for the analytics SDK: a custom event and its properties are written through Debug.Log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class VoodooSauce
{
    public static void TrackCustomEvent(string eventName, Dictionary<string, object> eventProperties) =>
        Debug.Log("event " + eventName + ": " + string.Join(", ", eventProperties.Select(p => p.Key + "=" + p.Value)));
}
