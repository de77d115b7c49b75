// Stand-ins for the analytics plug-ins (Google Analytics, its V4 behaviour, Flurry): each
// prints the event it would send.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GoogleAnalytics
{
    public static string id = System.Environment.MachineName;
    public static bool playerbacktogame;

    public static void TimeEvent() { Debug.Log("GoogleAnalytics: time event"); }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;

    void Awake() { instance = this; }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log(string.Format("GoogleAnalyticsV4: {0} | {1} | {2} | {3}", eventCategory, eventAction, eventLabel, value));
    }
}

public class FlurryAnalytics
{
    private static readonly FlurryAnalytics _instance = new FlurryAnalytics();

    public static FlurryAnalytics Instance() { return _instance; }

    public void LogEvent(string eventName, string[] parameters, bool isTimed)
    {
        Debug.Log("Flurry: " + eventName + " [" + string.Join(", ", parameters) + "] timed=" + isTimed);
    }

    public void LogEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
        LogEvent(eventName, parameters.Select(p => p.Key + "=" + p.Value).ToArray(), isTimed);
    }
}
