// Stand-in for the AppsFlyer attribution plug-in: writes each call and its values to the console; no network.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        Debug.Log("AppsFlyer.setAppsFlyerKey " + key);
    }

    public static void setAppID(string appleAppId)
    {
        Debug.Log("AppsFlyer.setAppID " + appleAppId);
    }

    public static void init(string key)
    {
        Debug.Log("AppsFlyer.init " + key);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Debug.Log("AppsFlyer.trackRichEvent " + eventName + " {" +
                  string.Join(", ", eventValues.Select(v => v.Key + "=" + v.Value)) + "}");
    }
}
