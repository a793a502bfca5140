using System.Collections.Generic;
using Analytics;
using UnityEngine;

/// <summary>
/// Sends the events of the object's actions to Flurry.
/// </summary>
public class FlurryLogEvent : MonoBehaviour
{
    private IAnalytics _flurry;

    private void Awake()
    {
        _flurry = MonoSingleton<Flurry>.Instance;
    }

    public void LogEvent(string eventName, Dictionary<string, string> parameters)
    {
        _flurry.LogEvent(eventName, parameters);
    }

    /// <summary>
    /// Ends a timed event: it is sent again with no values.
    /// </summary>
    public void EndLogEvent(string eventName)
    {
        _flurry.LogEvent(eventName, new Dictionary<string, string>());
    }
}
