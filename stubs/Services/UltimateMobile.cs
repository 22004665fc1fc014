// Stand-in for the Ultimate Mobile plug-in (AdMob banners and interstitials, Google Play game services,
// sharing, rate-us popup, analytics): prints each call; sign-in and ad loads succeed at once,
// banner loads fail a frame later when a test sets it offline.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnionAssets.FLE;

namespace UnionAssets.FLE {
	public delegate void EventHandlerFunction();
	public delegate void DataEventHandlerFunction(CEvent e);

	public class EventDispatcher : MonoBehaviour {
		readonly Dictionary<string, List<Delegate>> m_listeners = new Dictionary<string, List<Delegate>>();

		public void addEventListener(string name, EventHandlerFunction handler) { add(name, handler); }
		public void addEventListener(string name, DataEventHandlerFunction handler) { add(name, handler); }
		public void removeEventListener(string name, DataEventHandlerFunction handler) {
			List<Delegate> list;
			if (m_listeners.TryGetValue(name, out list)) list.Remove(handler);
		}

		public void dispatch(string name, object data = null) {
			List<Delegate> list;
			if (!m_listeners.TryGetValue(name, out list)) return;
			foreach (var handler in list.ToArray()) {
				if (handler is EventHandlerFunction) ((EventHandlerFunction)handler)();
				else ((DataEventHandlerFunction)handler)(new CEvent(name, data, this));
			}
		}

		void add(string name, Delegate handler) {
			if (!m_listeners.ContainsKey(name)) m_listeners[name] = new List<Delegate>();
			m_listeners[name].Add(handler);
		}
	}
}

public class CEvent {
	public readonly string name;
	public readonly object data;
	public readonly EventDispatcher dispatcher;
	public CEvent(string name, object data, EventDispatcher dispatcher) { this.name = name; this.data = data; this.dispatcher = dispatcher; }
}

public enum MNDialogResult { YES, NO }

// One component on its own GameObject, made on first use.
public class SA_Singleton<T> : EventDispatcher where T : SA_Singleton<T> {
	static T s_instance;
	public static T instance {
		get {
			if (s_instance == null) s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return s_instance;
		}
	}
	protected static void print(string call) { Console.WriteLine("[" + typeof(T).Name + "] " + call); }
}

public enum GADBannerSize { BANNER, SMART_BANNER, MEDIUM_RECTANGLE }

public class GoogleMobileAdBanner {
	public readonly int id;
	public bool IsLoaded = true;
	public bool IsOnScreen;
	public TextAnchor anchor;
	public GoogleMobileAdBanner(int id, TextAnchor anchor) { this.id = id; this.anchor = anchor; }
	public void SetBannerPosition(TextAnchor anchor) { this.anchor = anchor; }
}

// The AdMob controller: its banners, and the interstitial events.
public class GoogleMobileAdController : SA_Singleton<GoogleMobileAdController> {
	internal readonly Dictionary<int, GoogleMobileAdBanner> m_banners = new Dictionary<int, GoogleMobileAdBanner>();
	public GoogleMobileAdBanner GetBanner(int id) { GoogleMobileAdBanner b; return m_banners.TryGetValue(id, out b) ? b : null; }
}

public static class GoogleMobileAd {
	public static GoogleMobileAdController controller { get { return GoogleMobileAdController.instance; } }
}

public class UM_AdManager : SA_Singleton<UM_AdManager> {
	int m_nextId = 1;
	readonly List<EventHandlerFunction> m_failedLoads = new List<EventHandlerFunction>();

	// Set by a test: the device is offline, and each banner load fails on the next frame.
	public static bool Offline;

	public void Init() { print("Init"); }

	void Update() {
		var failed = m_failedLoads.ToArray();
		m_failedLoads.Clear();
		foreach (var onFailed in failed) onFailed();
	}

	public int CreateAdBanner(TextAnchor anchor, GADBannerSize size, bool show, EventHandlerFunction onLoaded, EventHandlerFunction onFailed) {
		var banner = new GoogleMobileAdBanner(m_nextId++, anchor);
		GoogleMobileAd.controller.m_banners[banner.id] = banner;
		print("CreateAdBanner " + banner.id + " " + size + " " + anchor + (show ? " shown" : ""));
		banner.IsOnScreen = show;
		banner.IsLoaded = !Offline;
		// Online, onLoaded runs inside CreateAdBanner before it returns, whereas the plug-in's
		// real AdMob load goes over the network and reports later.
		if (Offline) { if (onFailed != null) m_failedLoads.Add(onFailed); }
		else if (onLoaded != null) onLoaded();
		return banner.id;
	}

	public bool IsBannerLoaded(int id) { var b = GetBanner(id); return b != null && b.IsLoaded; }
	public GoogleMobileAdBanner GetBanner(int id) { return GoogleMobileAd.controller.GetBanner(id); }
	public void ShowBanner(int id) { print("ShowBanner " + id); GetBanner(id).IsOnScreen = true; }
	public void HideBanner(int id) { print("HideBanner " + id); var b = GetBanner(id); if (b != null) b.IsOnScreen = false; }

	public void LoadInterstiticalAd() {
		print("LoadInterstiticalAd");
		// The loaded event is dispatched inside this call with no network wait, while a real AdMob
		// interstitial load completes asynchronously.
		GoogleMobileAd.controller.dispatch("on_interstitial_ad_loaded");
	}

	// Shown, then closed by the player.
	public void ShowInterstiticalAd() {
		print("ShowInterstiticalAd");
		GoogleMobileAd.controller.dispatch("on_interstitial_ad_closed");
	}

	public void StartInterstitialAd() {
		print("StartInterstitialAd");
		LoadInterstiticalAd();
		ShowInterstiticalAd();
	}
}

public class UM_Achievement {
	public readonly string id;
	public UM_Achievement(string id) { this.id = id; }
}

public class UM_Leaderboard {
	public readonly string id;
	public UM_Leaderboard(string id) { this.id = id; }
}

// Google Play game services: Connect signs in at once.
public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager> {
	public bool IsConnected;
	public readonly Dictionary<string, float> Achievements = new Dictionary<string, float>();
	public readonly Dictionary<string, int> Scores = new Dictionary<string, int>();

	public void Connect() { print("Connect"); IsConnected = true; dispatch("player_connected"); }
	public void Disconnect() { print("Disconnect"); IsConnected = false; }

	public void IncrementAchievement(string id, float percent) {
		print("IncrementAchievement " + id + " " + percent);
		float now;
		Achievements.TryGetValue(id, out now);
		// Progress is only kept in this dictionary and capped at 100, and nothing is sent to
		// Google Play. Only this dictionary and the printed line show an increment.
		Achievements[id] = Math.Min(100f, now + percent);
	}
	public void IncrementAchievement(UM_Achievement achievement, float percent) { IncrementAchievement(achievement.id, percent); }

	public void SubmitScore(string id, int score) {
		print("SubmitScore " + id + " " + score);
		int best;
		if (!Scores.TryGetValue(id, out best) || score > best) Scores[id] = score;
	}
	public void SubmitScore(UM_Leaderboard leaderboard, int score) { SubmitScore(leaderboard.id, score); }

	public void ShowLeaderBoardUI(UM_Leaderboard leaderboard) { print("ShowLeaderBoardUI " + leaderboard.id); }
	public void ShowLeaderBoardsUI() { print("ShowLeaderBoardsUI"); }
	public void ShowAchievementsUI() { print("ShowAchievementsUI"); }
}

public class GooglePlusAPI : SA_Singleton<GooglePlusAPI> {
	public void ClearDefaultAccount() { print("ClearDefaultAccount"); }
}

public static class UM_ShareUtility {
	public static void TwitterShare(string message, Texture2D texture) { Console.WriteLine("[UM_ShareUtility] TwitterShare " + message); }
	public static void FacebookShare(string message, Texture2D texture) { Console.WriteLine("[UM_ShareUtility] FacebookShare " + message); }
}

public class MobileNativeRateUs {
	readonly string m_title, m_message;
	string m_appleId, m_androidUrl;
	public MobileNativeRateUs(string title, string message) { m_title = title; m_message = message; }
	public void SetAppleId(string id) { m_appleId = id; }
	public void SetAndroidAppUrl(string url) { m_androidUrl = url; }
	/// <summary>
	/// Only prints the title, message and Android URL. The Apple id is ignored and no native rating
	/// dialog opens, unlike the plug-in.
	/// </summary>
	public void Start() { Console.WriteLine("[MobileNativeRateUs] " + m_title + " / " + m_message + " / " + m_androidUrl); }
}

public static class GoogleAnalytics {
	public static void StartTracking() { Console.WriteLine("[GoogleAnalytics] StartTracking"); }
}
