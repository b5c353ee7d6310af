// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV3): each call prints one line with
// what it was given; nothing is sent.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void StartSession() { Console.WriteLine("Analytics: session started"); }
	public void LogScreen(string title) { Console.WriteLine("Analytics: screen " + title); }
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Console.WriteLine("Analytics: event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
	}
}
