// Stand-in for the Unity 4 engine (UnityEngine.dll): time, input, screen, application, player prefs, GUI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class Time {
		internal static float s_deltaTime;
		public static float timeScale = 1f;
		public static float deltaTime { get { return s_deltaTime; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }

	public struct Touch {
		public TouchPhase phase;
	}

	// The host feeds the mouse and keys before a frame.
	public static class Input {
		static bool s_held, s_wasHeld;
		static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();

		public static bool multiTouchEnabled = true;
		public static int touchCount { get { return 0; } }
		public static Vector3 mousePosition { get; private set; }
		public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index", "no touches: the mouse stands for the finger"); }
		/// <summary>
		/// Only button 0 ever reads as pressed here, while Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_held && !s_wasHeld; }
		public static bool GetMouseButton(int button) { return button == 0 && s_held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !s_held && s_wasHeld; }
		public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }

		public static void SetMouse(Vector3 position, bool held) { mousePosition = position; s_held = held; }
		public static void SetKey(KeyCode key, bool down) { if (down) s_keys.Add(key); else s_keys.Remove(key); }

		internal static void EndFrame() { s_wasHeld = s_held; }
		internal static void Reset() { s_held = s_wasHeld = false; s_keys.Clear(); }
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		/// <summary>
		/// Fixed, writable defaults here, whereas Unity's Screen.width and height are read-only and
		/// report the actual display.
		/// </summary>
		public static int width = 720;
		public static int height = 1280;
		public static float dpi = 320f;
		public static int sleepTimeout;
	}

	public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

	public static class Application {
		internal static bool s_quitRequested;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate;
		public static bool isQuitRequested { get { return s_quitRequested; } }
		// The host ends the run.
		public static void Quit() { s_quitRequested = true; }
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo {
		/// <summary>
		/// These return fixed values, apart from deviceName, which reads the machine name, where
		/// Unity reports the actual device and graphics hardware.
		/// </summary>
		public static string deviceModel { get { return "Stand-in"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
		public static int graphicsDeviceID { get { return 0; } }
		public static int graphicsDeviceVendorID { get { return 0; } }
		public static string graphicsDeviceName { get { return "none"; } }
		public static string graphicsDeviceVendor { get { return "none"; } }
		public static string graphicsDeviceVersion { get { return "none"; } }
	}

	// Kept in a file: POO_PLAYERPREFS, else playerprefs.txt in the working folder.
	public static class PlayerPrefs {
		static Dictionary<string, string> s_values;
		public static string path = Environment.GetEnvironmentVariable("POO_PLAYERPREFS") ?? "playerprefs.txt";

		static Dictionary<string, string> values {
			get {
				if (s_values == null) {
					s_values = new Dictionary<string, string>();
					if (File.Exists(path)) {
						foreach (var line in File.ReadAllLines(path)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) s_values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return s_values;
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { string v; return values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0; }
		public static float GetFloat(string key) { string v; return values.TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0f; }
		public static string GetString(string key) { string v; return values.TryGetValue(key, out v) ? v : ""; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = value; }

		public static void Save() {
			var lines = new List<string>();
			foreach (var pair in values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(path, lines);
		}

		// Forgets everything, the file too; a changed path is read anew.
		public static void DeleteAll() {
			s_values = new Dictionary<string, string>();
			if (File.Exists(path)) File.Delete(path);
		}
		public static void Reload() { s_values = null; }
	}

	public static class GUI {
		// True in the frame the mouse is released inside the rect (GUI y runs down from the top).
		public static bool Button(Rect rect, string text) {
			// Nothing is drawn and the text is ignored, and where the press began does not matter,
			// whereas Unity draws the button and fires only for a press and release on it.
			if (!Input.GetMouseButtonUp(0)) return false;
			var p = Input.mousePosition;
			return rect.Contains(new Vector2(p.x, Screen.height - p.y));
		}
	}
}
