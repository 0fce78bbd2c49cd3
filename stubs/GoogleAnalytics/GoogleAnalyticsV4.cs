// Stand-in for the Google Analytics Plugin for Unity (GoogleAnalyticsV4 component): calls are recorded in hits, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public readonly List<string> hits = new List<string>();

	public void LogScreen(string title)
	{
		hits.Add("screen: " + title);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		hits.Add("event: " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
	}

	/// <summary>
	/// Only records "dispatch". The plugin's DispatchHits sends the queued hits to Google
	/// Analytics.
	/// </summary>
	public void DispatchHits()
	{
		hits.Add("dispatch");
	}
}
