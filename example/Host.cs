// Plays Unity's part: boots the scenes, runs frames at 60 a second, feeds typed input and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Most actions end by stepping at least one frame, so scripts read the input in their Update;
/// messages and the screen text go to the writer given here.
/// </summary>
public class Host {
	/// <summary>
	/// Drag holds the button for DragSteps + 1 frames and releases on one more: at 6 that is 7
	/// frames down and 8 in all.
	/// </summary>
	public const int DragSteps = 6;
	readonly TextWriter m_out;

	public Host(TextWriter output) { m_out = output; }

	public bool Quit { get { return Application.isQuitRequested; } }

	// The loader scene for one frame, then the game scene.
	public void Boot(bool useUnityAds = true) {
		Scene.BuildInitializer(useUnityAds);
		// One frame lets the loader's Start and Update run before the game scene is built beside
		// it.
		Engine.Step();
		Scene.BuildGame();
		Engine.Step();
	}

	public void BootAdTest() {
		Scene.BuildAdTest();
		Engine.Step();
	}

	// Everything unloaded, PlayerPrefs kept; the SDKs as a new process finds them.
	public void Restart(bool useUnityAds = true) {
		Engine.Unload();
		// Advertisement keeps its ready flag in a static that Unload does not touch; without this
		// the next boot would find ads ready before Initialize.
		Advertisement.Reset();
		Boot(useUnityAds);
	}

	public void Frames(int count) {
		// Stops early once a quit is requested, so no frame runs after it.
		for (int i = 0; i < count && !Quit; i++) Engine.Step();
	}

	/// <summary>
	/// Seconds become whole frames: wait 0.5 is 30 frames, and anything up to half a frame, about
	/// 0.008 seconds, is none.
	/// </summary>
	public void Wait(float seconds) { Frames((int)Math.Round(seconds / Engine.FrameTime)); }

	// Mouse down at the first point, moved over a few frames, up at the second.
	public void Drag(float x1, float y1, float x2, float y2) {
		for (int i = 0; i <= DragSteps; i++) {
			// t runs 0, 1/6, ..., 1, so the first held frame is at the start point and the last
			// one at the end point.
			float t = (float)i / DragSteps;
			Input.SetMouse(new Vector3(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t), true);
			Frames(1);
		}
		Input.SetMouse(new Vector3(x2, y2), false);
		Frames(1);
	}

	// The click NGUI would deliver to an active panel's handler.
	public bool Tap(string target) {
		var parts = target.Split('.');
		// Components match by their class's short name; a target without exactly one dot matches
		// nothing and is reported as a missing component.
		var all = Engine.AllObjects().SelectMany(o => o.GetComponents()).Where(c => parts.Length == 2 && c.GetType().Name == parts[0]).ToList();
		if (all.Count == 0) return Say("tap: no component " + parts[0]);
		// Only a public instance method taking no arguments counts, looked up on the first match's
		// type.
		var method = all[0].GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
		if (method == null) return Say("tap: " + parts[0] + " has no handler " + parts[1]);
		// Destroyed or inactive copies are skipped; when several are live, only the first one
		// found is tapped.
		var live = all.FirstOrDefault(Engine.IsLive);
		if (live == null) return Say("tap: " + parts[0] + " is hidden");
		method.Invoke(live, null);
		Frames(1);
		return true;
	}

	// The back key for one frame, then a quarter second of real time.
	public void Back() {
		Input.SetKey(KeyCode.Escape, true);
		Frames(1);
		Input.SetKey(KeyCode.Escape, false);
		// Real sleep, not frames: the engine's clock counts frames, so game time moves only by the
		// one frame above.
		Thread.Sleep(250);
	}

	public void Pause(bool paused) {
		Engine.SendApplicationPause(paused);
		Frames(1);
	}

	/// <summary>
	/// Returns false so a failing command can report and return in one statement.
	/// </summary>
	bool Say(string line) { m_out.WriteLine(line); return false; }

	public bool Run(string line) {
		var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// A blank line is a success that does nothing.
		if (words.Length == 0) return true;
		var args = new List<float>();
		foreach (var word in words.Skip(1)) {
			float number;
			// Words that don't parse are dropped, so drag 1 x 2 3 4 still has four numbers; the
			// invariant culture reads a dot as the decimal point.
			if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) args.Add(number);
		}
		switch (words[0]) {
			case "drag": if (args.Count == 4) { Drag(args[0], args[1], args[2], args[3]); return true; } break;
			case "tap": if (words.Length == 2) return Tap(words[1]); break;
			case "back": Back(); return true;
			case "wait": if (args.Count == 1) { Wait(args[0]); return true; } break;
			case "pause": Pause(true); return true;
			case "resume": Pause(false); return true;
			case "show": m_out.Write(Show()); return true;
		}
		// Unknown words and wrong argument counts end here and return false.
		return Say("commands: drag X1 Y1 X2 Y2 | tap Component.Method | back | wait SECONDS | pause | resume | show");
	}

	static int Count<T>() where T : Component {
		// Only objects active in the hierarchy count, so prefabs under the inactive holder are
		// left out.
		return Engine.AllObjects().Count(o => o.activeInHierarchy && o.GetComponent<T>() != null);
	}

	static string PathOf(Transform t, Transform root) {
		// The path below root, root excluded: for UIMain/Center/UITitle it gives Center/UITitle,
		// and root itself gives an empty string.
		return t == root ? "" : (t.parent == root ? "" : PathOf(t.parent, root) + "/") + t.name;
	}

	// The screen as text.
	public string Show() {
		var sb = new StringBuilder();
		sb.AppendFormat("-- frame {0}\n", Engine.FrameCount);
		var ui = GameObject.Find("UIMain");
		if (ui != null) {
			// Panels are the active objects under UIMain that carry a UIBase component.
			var panels = Engine.AllObjects().Where(o => o.activeInHierarchy && o.GetComponent<UIBase>() != null && o.transform.IsChildOf(ui.transform)).Select(o => PathOf(o.transform, ui.transform));
			sb.AppendLine("panels: " + string.Join(" ", panels));
			foreach (var o in Engine.AllObjects().Where(o => o.activeInHierarchy && o.transform.IsChildOf(ui.transform))) {
				var label = o.GetComponent<UILabel>();
				// Empty labels are left out of the listing.
				if (label != null && label.text != "") sb.AppendFormat("  {0}: \"{1}\"\n", PathOf(o.transform, ui.transform), label.text);
				var sprite = o.GetComponent<UI2DSprite>();
				if (sprite != null && sprite.sprite2D != null) sb.AppendFormat("  {0}: [{1}]\n", PathOf(o.transform, ui.transform), sprite.sprite2D.name);
			}
		}
		var player = Engine.AllObjects().Select(o => o.GetComponent<Player>()).FirstOrDefault(p => p != null && Engine.IsLive(p));
		if (player != null) {
			var sr = player.GetComponent<SpriteRenderer>();
			// The shield is the sprite on the player's first child, or none when the player has no
			// children.
			var shield = player.transform.childCount > 0 ? player.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name : "none";
			sb.AppendFormat("player: {0} at {1} size {2:F2} shield {3}\n", sr.sprite.name, player.transform.position, player.transform.localScale.x, shield);
		}
		// The object counts appear only while the game world exists or a live player is found.
		if (GameObject.Find("GameWorld") != null || player != null) {
			sb.AppendFormat("pipes {0}, items {1}, dogs {2}, mops {3}, warnings {4}, effects {5}\n",
				Count<Pipe>(), Count<Item>(), Count<Dog>(), Count<Mop>(), Count<Warning>(), Count<DestoryObjectEffect>());
		}
		var music = GameObject.Find("BackgroundSoundBox");
		var audio = music == null ? null : music.GetComponent<AudioSource>();
		// Volume prints with no decimals, so 1 or 0 as the sound option sets it.
		sb.AppendFormat("time scale {0:F2}, music {1}, volume {2:F0}\n", Time.timeScale,
			audio == null || audio.clip == null ? "none" : audio.clip.name + (audio.isPlaying ? " (playing)" : " (stopped)"), AudioListener.volume);
		return sb.ToString();
	}
}
