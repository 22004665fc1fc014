// Test helper: a fresh start of the example's scene (own PlayerPrefs file, fixed seed, unpaid billing).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play {
	public readonly Host Host;
	public readonly StringWriter Output = new StringWriter();

	Play(bool unityAds) {
		Host = new Host(Output);
		Host.Boot(unityAds);
	}

	// prefs are stored before the start, as an earlier run would have left them.
	public static Play Start(Dictionary<string, object> prefs = null, bool unityAds = true, params string[] owned) {
		Engine.Unload();
		Advertisement.Reset();
		UM_InAppPurchaseManager.ClearForTest();
		foreach (var product in owned) UM_InAppPurchaseManager.MarkOwnedForTest(product);
		// A file of its own in the temp folder, wiped at each start.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "poo-test-prefs.txt");
		PlayerPrefs.DeleteAll();
		foreach (var pair in prefs ?? new Dictionary<string, object>()) {
			if (pair.Value is int) PlayerPrefs.SetInt(pair.Key, (int)pair.Value);
			else if (pair.Value is float) PlayerPrefs.SetFloat(pair.Key, (float)pair.Value);
			else PlayerPrefs.SetString(pair.Key, (string)pair.Value);
		}
		// A fixed seed makes chance rules, such as the interstitial count, repeat from run to run.
		Random.seed = 1;
		return new Play(unityAds);
	}

	public static Dictionary<string, object> Coins(int coins) { return new Dictionary<string, object> { { "coinKey", coins } }; }

	// A second start of the program: PlayerPrefs as the first left them.
	public void Restart() {
		// Reload, not DeleteAll: the second start sees what the first one saved.
		PlayerPrefs.Reload();
		Random.seed = 1;
		Host.Restart();
	}

	public Transform UI(string path) { return GameObject.Find("UIMain").transform.FindChild(path); }
	public string Text(string path) { return UI(path).GetComponent<UILabel>().text; }
	public string SpriteOf(string path) { return UI(path).GetComponent<UI2DSprite>().sprite2D.name; }
	public bool Shown(string path) { return UI(path).gameObject.activeInHierarchy; }
	public string Coins() { return Text("TopLeft/UICoin/LbCoin"); }

	// What the service stand-ins print while the action runs.
	public static string Printed(System.Action action) {
		var old = System.Console.Out;
		var printed = new StringWriter();
		System.Console.SetOut(printed);
		// finally restores the console even if the action throws, so later output still reaches
		// the old writer.
		try { action(); } finally { System.Console.SetOut(old); }
		return printed.ToString();
	}

	public void StartRound() { Host.Drag(360, 128, 460, 128); }

	// Frames until the first pipe has spawned (START!).
	public void WaitStart() {
		// Gives up after 600 frames, ten seconds at the 60 frames a second that WaitResult counts.
		// It then returns without failing.
		for (int i = 0; i < 600 && !UIManager.Instance.IsStart(); i++) Host.Frames(1);
	}

	public Player Player {
		get { return Engine.AllObjects().Select(o => o.GetComponent<Player>()).FirstOrDefault(p => p != null && Engine.IsLive(p)); }
	}

	public IEnumerable<GameObject> Named(string name) { return Engine.AllObjects().Where(o => o.name == name); }
	public int CountActive(string name) { return Named(name).Count(o => o.activeInHierarchy); }

	// A pooled object (a pipe, item, dog or mop) put where the player stands; its trigger comes in the next frame.
	public GameObject PlaceAtPlayer(string name) {
		// Takes the first inactive copy with this name. It throws if every copy is in use.
		var go = Named(name).First(o => !o.activeSelf);
		go.SetActive(true);
		go.transform.position = Player.transform.position;
		Host.Frames(1);
		return go;
	}

	// Frames until the round's result shows.
	public void WaitResult(float seconds = 30) {
		// 30 seconds → 1800 frames at most.
		for (int i = 0; i < seconds * 60 && !Shown("Center/UIResult"); i++) Host.Frames(1);
	}
}
