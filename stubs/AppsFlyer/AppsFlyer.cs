// Stand-in for the AppsFlyer SDK: no attribution service here; each call is printed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key) => Debug.Log("[AppsFlyer] Key: " + key);

    public static void setIsDebug(bool shouldEnable) => Debug.Log("[AppsFlyer] Debug: " + shouldEnable);

    public static void setAppID(string appID) => Debug.Log("[AppsFlyer] App ID: " + appID);

    public static void init(string devKey) => Debug.Log("[AppsFlyer] Init: " + devKey);

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Debug.Log("[AppsFlyer] Event: " + eventName + " "
            + string.Join(", ", eventValues.Select(pair => pair.Key + "=" + pair.Value)));
    }
}
