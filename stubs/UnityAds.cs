// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), an ad service that can't be had here:
// it prints that an ad was shown.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Show(string placementId = "video") { Console.WriteLine("Unity Ads: " + placementId + " ad shown"); }

		public static class Banner
		{
			public static void Show() { Console.WriteLine("Unity Ads: banner shown"); }
		}
	}
}
