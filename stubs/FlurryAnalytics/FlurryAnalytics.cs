// Stand-in for the Flurry analytics plugin (FlurryAnalytics): no network; each event is printed.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAnalytics
{
	private static readonly FlurryAnalytics instance = new FlurryAnalytics();

	public static FlurryAnalytics Instance()
	{
		return instance;
	}

	public void LogEvent(string eventName)
	{
		Debug.Log("[Flurry] LogEvent " + eventName);
	}

	public void LogEvent(string eventName, Dictionary<string, string> parameters, bool timed)
	{
		Debug.Log("[Flurry] " + (timed ? "LogTimedEvent " : "LogEvent ") + eventName + Format(parameters));
	}

	public void LogTimedEvent(string eventName)
	{
		Debug.Log("[Flurry] LogTimedEvent " + eventName);
	}

	public void LogTimedEvent(string eventName, Dictionary<string, string> parameters)
	{
		Debug.Log("[Flurry] LogTimedEvent " + eventName + Format(parameters));
	}

	/// <summary>
	/// This stub measures no duration and only prints the name, whereas Flurry ends the named timed
	/// event and records how long it lasted.
	/// </summary>
	public void EndTimedEvent(string eventName)
	{
		Debug.Log("[Flurry] EndTimedEvent " + eventName);
	}

	private static string Format(Dictionary<string, string> parameters)
	{
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, string> pair in parameters) pairs.Add(pair.Key + "=" + pair.Value);
		return " {" + string.Join(", ", pairs) + "}";
	}
}
