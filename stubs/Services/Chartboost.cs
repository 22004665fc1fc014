// Stand-in for the Chartboost SDK (ChartboostSDK), an ad service: prints each call.
using System;

namespace ChartboostSDK {
	public class CBLocation {
		readonly string m_name;
		CBLocation(string name) { m_name = name; }
		public static readonly CBLocation Default = new CBLocation("Default");
		public override string ToString() { return m_name; }
	}

	public static class Chartboost {
		/// <summary>
		/// Only the close event is declared here, while the Chartboost SDK also raises events such
		/// as didCacheInterstitial, so those never fire.
		/// </summary>
		public static event Action<CBLocation> didCloseInterstitial;

		static void print(string call, CBLocation location) { Console.WriteLine("[Chartboost] " + call + " " + location); }
		public static void cacheInterstitial(CBLocation location) { print("cacheInterstitial", location); }
		public static void cacheMoreApps(CBLocation location) { print("cacheMoreApps", location); }
		public static void cacheRewardedVideo(CBLocation location) { print("cacheRewardedVideo", location); }
		public static void showMoreApps(CBLocation location) { print("showMoreApps", location); }
		public static void showRewardedVideo(CBLocation location) { print("showRewardedVideo", location); }

		// Shown and closed at once.
		public static void showInterstitial(CBLocation location) {
			print("showInterstitial", location);
			if (didCloseInterstitial != null) didCloseInterstitial(location);
		}
	}

	public static class CBExternal {
		// Nothing of Chartboost's own is open.
		public static bool onBackPressed() { return false; }
	}
}
