// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: prints each call; a shown ad is watched to the end.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool s_initialized;
		public static bool isSupported { get { return Application.platform != RuntimePlatform.WindowsEditor; } }
		public static bool allowPrecache;

		public static void Initialize(string appId, bool testMode) {
			Console.WriteLine("[UnityAds] Initialize " + appId);
			s_initialized = true;
		}

		// False before Initialize.
		public static bool isReady(string zone = null) { return s_initialized; }

		public static void Show(string zone = null, ShowOptions options = null) {
			Console.WriteLine("[UnityAds] Show " + zone);
			if (!s_initialized) return;
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}

		// A test's or the host's call: the SDK as it was before Initialize.
		public static void Reset() { s_initialized = false; }
	}
}
