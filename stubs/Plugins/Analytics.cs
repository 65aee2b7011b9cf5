/*
 * Stand-in for the analytics service's components: Google (page views and events, on the
 * gui_manager object) and Analytics (view registration, on google_analytics). Nothing is sent
 * anywhere: each hit is logged and kept in hits.
 */
using System.Collections.Generic;
using UnityEngine;

public class Google : MonoBehaviour
{
    public readonly List<string> hits = new List<string>();

    void Hit(string hit)
    {
        hits.Add(hit);
        Debug.Log("ANALYTICS HIT: " + hit);
    }

    public void logPageView(string page, string title) { Hit("pageview " + page + " " + title); }

    public void logEvent(string category, string action, string label) { Hit("event " + category + " " + action + " " + label); }

    public void logEvent(string category, string action, string label, string value)
    {
        Hit("event " + category + " " + action + " " + label + " " + value);
    }

    public void logEvent(string category, string action, string label, string value, string metric, int metricValue)
    {
        Hit("event " + category + " " + action + " " + label + " " + value + " " + metric + "=" + metricValue);
    }
}

public class Analytics : MonoBehaviour
{
    public readonly List<string> hits = new List<string>();

    public void RegisterView(string view)
    {
        hits.Add("view " + view);
        Debug.Log("ANALYTICS VIEW: " + view);
    }
}
