// Stand-in for the Google Analytics plugin, an analytics service that can't be had here: instance is
// set in Awake, and LogScreen prints the screen name.
using System;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake() { instance = this; }

	public void LogScreen(string title) { Console.WriteLine("Analytics: screen " + title); }
}
