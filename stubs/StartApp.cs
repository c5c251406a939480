// Stand-in for the StartApp ad SDK (StartApp.StartAppWrapper), an ad service that can't be had here.
// loadAd loads one ad; onBackPressed shows the loaded ad and returns true, or returns false when
// none is loaded; the banner and interstitial calls print.
using System;

namespace StartApp
{
	public static class StartAppWrapper
	{
		static bool loaded;

		public static void loadAd()
		{
			loaded = true;
			Console.WriteLine("StartApp: ad loaded");
		}

		public static bool onBackPressed(string gameObjectName)
		{
			if (!loaded) return false;
			loaded = false;
			Console.WriteLine("StartApp: back ad shown");
			return true;
		}

		public static void addBanner() { Console.WriteLine("StartApp: banner shown"); }
		public static void showAd() { Console.WriteLine("StartApp: interstitial shown"); }
	}
}
